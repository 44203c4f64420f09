// Stand-in for the Windows registry (Microsoft.Win32.Registry and RegistryKey), compiled into the library
// only where there is no registry. File-backed: a key is a folder under the folder named by REGISTRY_ROOT
// (else .registry in the user's home), and its values are kept, in the order first set, in its values.json.
using System.Text.Json;

namespace Microsoft.Win32;

internal static class Registry
{
    /// <summary>HKEY_CURRENT_USER, in which Software exists from the start.</summary>
    public static RegistryKey CurrentUser
    {
        get
        {
            var root = Environment.GetEnvironmentVariable("REGISTRY_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".registry");
            }

            var currentUser = new RegistryKey(Path.Combine(root, "HKEY_CURRENT_USER"));
            currentUser.CreateSubKey("Software");
            return currentUser;
        }
    }
}

internal sealed class RegistryKey
{
    private readonly string _path;

    internal RegistryKey(string path)
    {
        _path = path;
        Directory.CreateDirectory(path);
    }

    private string ValuesPath => Path.Combine(_path, "values.json");

    /// <summary>The sub key, or null when it does not exist.</summary>
    public RegistryKey? OpenSubKey(string name, bool writable)
    {
        var path = SubKeyPath(name);
        return Directory.Exists(path) ? new RegistryKey(path) : null;
    }

    public RegistryKey CreateSubKey(string name)
    {
        return new RegistryKey(SubKeyPath(name));
    }

    public void SetValue(string name, object value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var values = ReadValues();
        var index = values.FindIndex(v => v[0] == name);
        if (index < 0)
        {
            values.Add([name, value.ToString()!]);
        }
        else
        {
            values[index][1] = value.ToString()!;
        }

        WriteValues(values);
    }

    /// <summary>The value as a string, or null when there is no such value.</summary>
    public object? GetValue(string name)
    {
        return ReadValues().FirstOrDefault(v => v[0] == name)?[1];
    }

    public string[] GetValueNames()
    {
        return ReadValues().Select(v => v[0]).ToArray();
    }

    public void DeleteValue(string name)
    {
        var values = ReadValues();
        if (values.RemoveAll(v => v[0] == name) == 0)
        {
            throw new ArgumentException($"No value named '{name}' exists.", nameof(name));
        }

        WriteValues(values);
    }

    private string SubKeyPath(string name) => Path.Combine(_path, name.Replace('\\', Path.DirectorySeparatorChar));

    private List<string[]> ReadValues()
    {
        return File.Exists(ValuesPath)
            ? JsonSerializer.Deserialize<List<string[]>>(File.ReadAllText(ValuesPath)) ?? []
            : [];
    }

    private void WriteValues(List<string[]> values)
    {
        File.WriteAllText(ValuesPath, JsonSerializer.Serialize(values));
    }
}
