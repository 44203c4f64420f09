/*
 * Builds the settings a host passes to the configuration library, then assembles the library's
 * parsing and generation objects into a provider. Each family comes either from a folder on disk
 * or from resources embedded in the Brand assembly, and carries its Specs and Exp patch lists.
 * CreateProvider builds dependencies before their users. One element parser, one interpreter and
 * one filter are each shared by several objects. The assembled ConfigurationProviderFactory is
 * used once, to create and return the provider.
 */
using System.Reflection;
using Configuration.Generator.Factories;
using Configuration.Generator.Families;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Mappers;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Validation;

namespace Configuration.Generator.Example;

/// <summary>The settings that the host app gives the library.</summary>
public sealed class HostSettings : IConfigurationSettings
{
    /// <summary>
    /// The params array is copied into a list, so passing no families gives an empty list rather
    /// than null.
    /// </summary>
    public HostSettings(bool inheritanceEnabled, params FamilySettings[] familiesSettings)
    {
        InheritanceEnabled = inheritanceEnabled;
        FamiliesSettings = familiesSettings.ToList();
    }

    public List<FamilySettings> FamiliesSettings { get; }

    public Version ConfiguratorVersion { get; } = new(1, 0);

    public bool InheritanceEnabled { get; }
}

/// <summary>The host app's part: finds the families and wires the library's classes together.</summary>
public static class Host
{
    /// <summary>A family folder with its Specs/ and Exp/ patch files.</summary>
    public static FamilySettings FamilyFromFolder(string directory)
    {
        // A missing Specs or Exp subfolder yields an empty array instead of an exception; only
        // .xml files directly in that subfolder are taken.
        string[] AddOnFiles(string folder) => Directory.Exists(Path.Combine(directory, folder))
            ? Directory.GetFiles(Path.Combine(directory, folder), "*.xml")
            : [];

        // Trimming a trailing separator makes "fams/Core/" and "fams/Core" produce the same family
        // path.
        return new FamilySettings(Path.TrimEndingDirectorySeparator(directory), AddOnFiles("Specs"), AddOnFiles("Exp"));
    }

    /// <summary>A family embedded in the Brand assembly, with its Specs and Exp patch resources.</summary>
    public static FamilySettings FamilyFromBrand(string familyName)
    {
        // Assembly.Load throws when the Brand assembly cannot be found.
        var resources = Assembly.Load("Brand").GetManifestResourceNames();
        // The ordinal match ends with a dot, so for family "Core",
        // "Brand.Configurations.Core.Specs.a.xml" matches but
        // "Brand.Configurations.Core2.Specs.a.xml" does not.
        string[] AddOnResources(string folder) =>
            resources.Where(r => r.StartsWith($"Brand.Configurations.{familyName}.{folder}.", StringComparison.Ordinal)).ToArray();

        return new FamilySettings(familyName, AddOnResources("Specs"), AddOnResources("Exp"), loadedFromAssembly: true);
    }

    public static IConfigurationProvider CreateProvider(IConfigurationSettings settings, IExtensionsService extensionsService)
    {
        var elementParser = new XElementParser();
        var interpreter = new HardwareVersionInterpreter();
        var specFactory = new SpecFactory(elementParser);
        var hardwareFactory = new HardwareFactory(specFactory, elementParser, interpreter);
        var softwareFactory = new SoftwareFactory(hardwareFactory, elementParser, specFactory);
        var baseExtensionFactory = new BaseExtensionFactory(softwareFactory, elementParser);
        // The same filter instance is shared by the parser and the variation generator.
        var filter = new ConfigurationFilter(extensionsService);
        var parser = new ConfigurationParser(filter);
        var compiler = new ConfigurationCompiler(new ConfigurationFormatter(), parser);
        var variationGenerator = new ConfigurationVariationGenerator(
            new ConfigurationVariationInheritor(interpreter),
            new HardwareConfigurationProvider(),
            new ConfigurationMapper(extensionsService),
            filter);

        return new ConfigurationProviderFactory(settings, extensionsService, baseExtensionFactory, compiler,
            variationGenerator, parser, new ConfigurationValidation(), new ConfigurationFamilyCreator()).Create();
    }
}
