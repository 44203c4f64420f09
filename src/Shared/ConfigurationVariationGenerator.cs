using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Mappers;
using Configuration.Generator.Shared.XmlModels;
using FMB.Portation;
using NLog;

namespace Configuration.Generator.Shared;

/// <summary>
/// A class that generates configuration version variations using hardware and software data.
/// </summary>
public class ConfigurationVariationGenerator : IConfigurationVariationGenerator
{
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();
    private readonly IConfigurationFilter _configurationFilter;
    private readonly IConfigurationVariationInheritor _configurationVariationInheritor;
    private readonly IConfigurationMapper _configurationMapper;
    private readonly IHardwareConfigurationProvider _hardwareConfigurationProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationVariationGenerator"/> class.
    /// </summary>
    /// <param name="configurationVariationInheritor">The configuration variation inheritor used for generating configuration variations.</param>
    /// <param name="hardwareConfigurationProvider">The hardware configuration provider.</param>
    /// <param name="configurationMapper">The configuration mapper.</param>
    public ConfigurationVariationGenerator(
        IConfigurationVariationInheritor configurationVariationInheritor,
        IHardwareConfigurationProvider hardwareConfigurationProvider,
        IConfigurationMapper configurationMapper,
        IConfigurationFilter configurationFilter)
    {
        _configurationVariationInheritor = configurationVariationInheritor;
        _hardwareConfigurationProvider = hardwareConfigurationProvider;
        _configurationMapper = configurationMapper;
        _configurationFilter = configurationFilter;
    }

    /// <summary>
    /// Generates variations of configurations based on the inputs.
    /// </summary>
    /// <param name="baseExtension">The base extension document stream.</param>
    /// <param name="hardwareDoc">The hardware document stream.</param>
    /// <param name="configuratorVersion">The configurator version.</param>
    /// <param name="familyName">The family name.</param>
    /// <param name="denormalizeHardwares">Denormalizes hardware from range like '1.0-1.1' to '1.0' and '1.1'.</param>
    /// <param name="allowUnauthorizedSpecs">Process of unauthorized specifications generation.</param>
    /// <returns>The generated configurations.</returns>
    public IEnumerable<ExistingConfigurationVersion> GenerateConfigurationVariations(
        Stream baseExtension,
        Stream hardwareDoc,
        Version configuratorVersion,
        string familyName,
        bool denormalizeHardwares = false,
        bool allowUnauthorizedSpecs = false)
    {
        // Denormalizing runs before anything else reads Softwares, so type mapping and inheritance
        // see one hardware per version instead of a range.
        var baseExtensions = FileStore.Instance.XmlDeserializeUnsafe<BaseExtensions>(baseExtension);
        if (denormalizeHardwares)
        {
            _configurationVariationInheritor.DenormalizeHardwares(baseExtensions.Softwares);
        }

        var hardwareVersionTypes = _hardwareConfigurationProvider.GetSerializedHardwareTypes(hardwareDoc);
        // Inheritance later copies these same Hardware instances into other softwares, so mapping
        // types once here also covers the inherited entries.
        var allHardwares = baseExtensions.Softwares.SelectMany(sw => sw.Hardwares).ToList();

        _configurationMapper.MapTypeToVersion(hardwareVersionTypes.Types, allHardwares);

        // Inheritance walks softwares in this order. Versions compare numerically, so '1.2' sorts
        // before '1.10'. A null or unparsable version throws here.
        var orderedSoftwares = baseExtensions
            .Softwares
            .OrderBy(x => Version.Parse(x.Version))
            .ToList();

        // This must run before inheritance, which keys its diff table by software version with
        // Dictionary.Add and throws if a version repeats.
        _configurationFilter.RemoveDuplicateSoftwares(orderedSoftwares);
        _configurationVariationInheritor.GenerateConfigurationWithInheritance(orderedSoftwares);

        // Filtering after inheritance means specs carried over from earlier softwares are filtered
        // as well.
        if (!allowUnauthorizedSpecs)
        {
            _configurationFilter.RemoveUnauthorisedSpecIds(orderedSoftwares.SelectMany(sw => sw.Hardwares));
        }

        var existingConfigurationVersionsWithoutSpecIds =
            _configurationMapper.MapHardwaresWithoutSpecIdToConfigurationVersions(orderedSoftwares, familyName);

        // Versions for hardwares with spec ids come first, followed by those without.
        var existingConfigurationVersions = _configurationMapper
            .MapHardwaresWithSpecIdToConfigurationVersions(orderedSoftwares, familyName, hardwareVersionTypes,
                allowUnauthorizedSpecs)
            .Concat(existingConfigurationVersionsWithoutSpecIds)
            .ToList();

        // These counts are taken after inheritance. A Hardware shared by several softwares is
        // counted once per software.
        Log.Info($"Generated configuration version count:{existingConfigurationVersions.Count}");
        Log.Info($"Generated software count:{orderedSoftwares.Count}");
        Log.Info($"Generated hardware count:{orderedSoftwares.SelectMany(sw => sw.Hardwares).Count()}");

        return existingConfigurationVersions;
    }
}
