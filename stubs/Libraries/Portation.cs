// Stand-in for the maker's FMB.Portation library (not served by any registry): XML file storage and the
// application's identity, with only the members that the generator calls.
using System.Xml;
using System.Xml.Serialization;

namespace FMB.Portation;

public sealed class FileStore
{
    public static FileStore Instance { get; } = new();

    private FileStore()
    {
    }

    /// <summary>Deserializes the stream as <typeparamref name="T"/>; throws when it is not that XML.</summary>
    public T XmlDeserializeUnsafe<T>(Stream stream)
    {
        return (T)new XmlSerializer(typeof(T)).Deserialize(stream)!;
    }

    /// <summary>Deserializes the bytes as <typeparamref name="T"/>; false when they are not that XML.</summary>
    public bool XmlDeserialize<T>(byte[] bytes, out T value)
    {
        value = default!;
        try
        {
            using var reader = XmlReader.Create(new MemoryStream(bytes));
            var serializer = new XmlSerializer(typeof(T));
            if (!serializer.CanDeserialize(reader))
            {
                return false;
            }

            value = (T)serializer.Deserialize(reader)!;
            return value != null;
        }
        catch (Exception e) when (e is InvalidOperationException or XmlException)
        {
            return false;
        }
    }
}

public sealed class ApplicationInfoVault
{
    public ApplicationInfoVault(string applicationName, string applicationVersion, string applicationInstanceId)
    {
        ApplicationName = applicationName;
        ApplicationVersion = applicationVersion;
        ApplicationInstanceId = applicationInstanceId;
    }

    public string ApplicationName { get; }

    public string ApplicationVersion { get; }

    public string ApplicationInstanceId { get; }
}
