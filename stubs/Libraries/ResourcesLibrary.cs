// Stand-in for the maker's ResourcesLibrary (not served by any registry): the English captions and the
// translator set-up that the generator calls.
namespace ResourcesLibrary;

public static class StaticLoc
{
    public static string FW => "FW";

    public static string Configuration => "Configuration";

    public static string DeviceConnected => "Device connected";

    public static string DeviceNotConnected => "Device not connected";
}

public static class Translator
{
    public static string FamilyName { get; private set; } = string.Empty;

    public static string SpecCustomerName { get; private set; } = string.Empty;

    /// <summary>Keeps the family and spec customer whose texts are to be shown.</summary>
    public static void Init(string familyName, string specCustomerName)
    {
        FamilyName = familyName;
        SpecCustomerName = specCustomerName;
    }
}
