using System.Runtime.CompilerServices;

namespace Configuration.Generator.Tests;

/// <summary>Points the registry stand-in at temporary folders, never at the user's own.</summary>
public static class TestRegistry
{
    /// <summary>
    /// This runs before any test, so tests outside the Registry collection also never use the
    /// user's own folders.
    /// </summary>
    [ModuleInitializer]
    internal static void Initialize() => UseFreshRoot();

    public static void UseFreshRoot()
    {
        Environment.SetEnvironmentVariable("REGISTRY_ROOT", Directory.CreateTempSubdirectory("registry").FullName);
    }
}
