/*
 * Immutable pair of a URI and a key string; the parameterless constructor leaves both null.
 */
using System.Net.Http;
using System.Text.Json;
using Configuration.Generator.Models.Fota;

namespace Configuration.Generator.Fota;

public class FotaKey
{
    public FotaKey()
    {

    }

    public FotaKey(string uri, string keyString)
    {
        Uri = uri;
        KeyString = keyString;
    }

    public string Uri { get;  }

    public string KeyString { get;  }
}
