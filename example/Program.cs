// The example host: runs the library's jobs from the command line as the configurator app would.
using System.Xml.Linq;
using Configuration.Generator;
using Configuration.Generator.Example;
using Configuration.Generator.Fota;
using Configuration.Generator.ServiceClients;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Spec;
using FMB.Portation;

// Fail prints this text to standard error when the first argument or the argument count matches no
// command. The counts below include the command word itself.
const string usage = """
    usage:
      generate FAMILY HARDWARE FIRMWARE [--spec N] [--features 1,3] [--options BT] [--customer NAME] [--inherit]
      key KEY
      fota URI TOKEN [VEHICLE IMEI CHIP]
    """;

// Dispatches on the command word, with guards that count it. generate needs family, hardware and
// firmware (args.Length >= 4) and passes the rest on as options. fota takes either URI and TOKEN
// or those plus three vehicle arguments, so args[1..] holds two or five items. An empty argument
// list also falls through to the usage text.
return args.FirstOrDefault() switch
{
    "generate" when args.Length >= 4 => Generate(args[1], args[2], args[3], args[4..]),
    "key" when args.Length == 2 => RegisterKey(args[1]),
    "fota" when args.Length is 3 or 6 => await Fota(args[1..]),
    _ => Fail(usage),
};

// Writes the message to standard error and returns exit code 1, so every refusal ends the program
// with a non-zero status.
static int Fail(string message)
{
    Console.Error.WriteLine(message);
    return 1;
}

static int Generate(string family, string hardware, string firmware, string[] options)
{
    // Returns the argument right after the named flag, or null when the flag is absent or is the
    // last argument. For options ["--spec", "2"], Option("--spec") is "2".
    string? Option(string name) => options.SkipWhile(o => o != name).Skip(1).FirstOrDefault();

    // An existing folder path loads the family from its files; anything else is taken as a brand
    // name.
    var familySettings = Directory.Exists(family) ? Host.FamilyFromFolder(family) : Host.FamilyFromBrand(family);
    var provider = Host.CreateProvider(new HostSettings(options.Contains("--inherit"), familySettings), new ExtensionsService());
    // Runs before the version list and the lookup below, in the same order the provider tests use.
    provider.InitializeExistingConfigurations();

    Console.WriteLine("Existing configuration versions:");
    foreach (var version in provider.ExistingConfigurationVersions)
    {
        // A version without a key is shown as spec 1.
        Console.WriteLine($"  {version.SoftwareVersion} {version.HardwareVersion.Header} {version.FmType} spec {version.Key?.SpecId ?? 1}  {version.Title}");
    }

    // Version.Parse and int.Parse throw on malformed firmware or --spec text rather than returning
    // a refusal. The spec defaults to 1.
    var supported = provider.GetSupportedConfigurationVersion(Version.Parse(firmware), hardware, int.Parse(Option("--spec") ?? "1"));
    if (supported.IsFailure)
    {
        return Fail("Refused: " + supported.Error);
    }

    Console.WriteLine($"Supported: {supported.Value.SoftwareVersion} {supported.Value.HardwareVersion.Header} {supported.Value.FmType}");

    var features = new FwHwFeatures();
    // RemoveEmptyEntries makes an absent --features give no features, and "1,,3" give 1 and 3.
    foreach (var feature in (Option("--features") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
    {
        features.Enable(int.Parse(feature));
    }

    var hardwareInformation = new HardwareInformation();
    hardwareInformation.Set((Option("--options") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));

    var selected = provider.SetCurrentConfigurationByIdentity(supported.Value.Identity, features, hardwareInformation, Option("--customer") ?? "");
    // Provide runs even when selection failed. When both fail, the selection error is the one
    // reported.
    var provided = provider.Provide();
    if (selected.IsFailure || provided.IsFailure)
    {
        return Fail("Refused: " + (selected.IsFailure ? selected.Error : provided.Error));
    }

    var configuration = provided.Value;

    Console.WriteLine($"Configuration {configuration.Version} for {configuration.HwVersion} ({configuration.FmType}): {configuration.Title}, spec {configuration.SpecId}");
    foreach (var view in configuration.ViewConfigurations)
    {
        Console.WriteLine($"[{view.Name}]");
        foreach (var control in view.UiControls)
        {
            // Null when the control has no collection, which drops the items part of the line;
            // hidden items are marked.
            var items = control.CollectionConfiguration?.CollectionItems.Select(i => $"{i.Text}={i.Value}{(i.Visible ? "" : " (hidden)")}");
            Console.WriteLine($"  {control.ParameterId} {control.Label} ({control.ControlType})"
                              + (control.WikiUrl == null ? "" : $" wiki: {control.WikiUrl}")
                              + (control.ListConfiguration == null ? "" : $" list: {control.ListConfiguration.Name}")
                              + (items == null ? "" : $" items: {string.Join(", ", items)}"));
        }
    }

    foreach (var io in configuration.IoConfigurations)
    {
        Console.WriteLine($"[{io.Name}] wiki: {io.WikiUrl}");
        foreach (var item in io.IoItems)
        {
            // A missing priority control prints an empty id and, through ?? [], an empty item
            // list.
            Console.WriteLine($"  {item.IoId} {item.Name} ({item.Units}) priority {item.PriorityUiControl?.ParameterId}: "
                              + string.Join(", ", item.PriorityUiControl?.CollectionConfiguration?.CollectionItems.Select(i => i.Text) ?? []));
        }
    }

    Console.WriteLine("Update document: " + provider.GetUpdateConfigurationXDocument()?.Root?.Name);
    return 0;
}

static int RegisterKey(string keyString)
{
    var service = new ExtensionsService();
    Console.WriteLine(service.RegisterKey(Key.Create(keyString)) ? "Key registered." : "Key refused.");
    Console.WriteLine($"Stored keys: {service.Keys.Count}");
    foreach (var (id, key) in service.Keys)
    {
        Console.WriteLine($"  {id}: {key.Name} (spec {key.SpecId})");
    }

    return 0;
}

static async Task<int> Fota(string[] args)
{
    var keyService = new FotaKeyService();
    keyService.RegisterKey(new FotaKey(args[0], args[1]));
    // A fresh instance id is generated on each run.
    var client = new FotaClient(keyService, new ApplicationInfoVault("Configuration.Generator.Example", "1.0", Guid.NewGuid().ToString()));

    // The token is checked before any data call, and a refusal stops before vehicles are
    // requested.
    var token = await client.CheckToken(CancellationToken.None);
    if (token.IsFailure)
    {
        return Fail("Token refused: " + token.Error);
    }

    Console.WriteLine("Token accepted.");
    var vehicles = await client.GetVehiclesAsync(CancellationToken.None);
    if (vehicles.IsFailure)
    {
        return Fail("Vehicles: " + vehicles.Error);
    }

    foreach (var vehicle in vehicles.Value.Vehicles)
    {
        Console.WriteLine($"  {vehicle.Vehicle_id} {vehicle.Make} {vehicle.VehicleCaption}");
    }

    if (args.Length == 5)
    {
        // Runs only with the three extra arguments. The vehicle id must parse as an int; the IMEI
        // and chip id are passed as text.
        var canConfiguration = await client.GetCanConfigurationAsync(int.Parse(args[2]), args[3], args[4], CancellationToken.None);
        if (canConfiguration.IsFailure)
        {
            return Fail("CAN configuration: " + canConfiguration.Error);
        }

        // The value is Base64 text, and only its decoded byte count is printed.
        Console.WriteLine($"CAN configuration: {Convert.FromBase64String(canConfiguration.Value).Length} bytes");
    }

    return 0;
}
