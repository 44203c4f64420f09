/*
 * Builds device configurations from per-family XML documents and tracks which one is currently
 * selected. Setup creates the firmware families from settings and must run first, because every
 * other method reads FirmwareFamilies. InitializeExistingConfigurations then expands each family
 * into its configuration variations and hardware types. SetCurrentConfigurationByIdentity takes a
 * device's configuration identity, runs GenerateConfiguration for the matching version,
 * deserializes the resulting XDocument and keeps it as the current configuration. Provide and
 * GetUpdateConfigurationXDocument read that stored selection, and UnSelectAllConfigurations clears
 * it.
 */
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Configuration.Generator.Extensions;
using Configuration.Generator.Factories;
using Configuration.Generator.Families;
using Configuration.Generator.Models;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Spec;
using Configuration.Generator.Utilities;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Validation;
using Configurator.Shared.Functional;
using NLog;
using ResourcesLibrary;

namespace Configuration.Generator;

/// <inheritdoc cref="Generator.IConfigurationProvider" />
public class ConfigurationProvider : IConfigurationProvider
{
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();

    private readonly IBaseExtensionFactory _baseExtensionFactory;
    private readonly IConfigurationCompiler _configurationCompiler;
    private readonly IConfigurationFamilyCreator _configurationFamilyCreator;
    private readonly IConfigurationParser _configurationParser;
    private readonly IConfigurationSettings _configurationSettings;
    private readonly IConfigurationValidation _configurationValidation;
    private readonly IConfigurationVariationGenerator _configurationVariationGenerator;
    private readonly IExtensionsService _extensionsService;
    /// <summary>
    /// Holds the selected configuration model. It is null until a selection succeeds and again
    /// after UnSelectAllConfigurations; Provide fails while it is null.
    /// </summary>
    private Shared.XmlModels.Configuration? _currentConfiguration;

    public ConfigurationProvider(IExtensionsService extensionsService)
    {
        _extensionsService = extensionsService;
    }

    public ConfigurationProvider(
        IConfigurationSettings configurationSettings,
        IBaseExtensionFactory baseExtensionFactory,
        IConfigurationCompiler configurationCompiler,
        IConfigurationVariationGenerator configurationVariationGenerator,
        IConfigurationParser configurationParser,
        IConfigurationValidation configurationValidation,
        IExtensionsService extensionsService,
        IConfigurationFamilyCreator configurationFamilyCreator)
    {
        _configurationSettings = configurationSettings;
        _baseExtensionFactory = baseExtensionFactory;
        _configurationCompiler = configurationCompiler;
        _configurationVariationGenerator = configurationVariationGenerator;
        _configurationParser = configurationParser;
        _configurationValidation = configurationValidation;
        _extensionsService = extensionsService;
        _configurationFamilyCreator = configurationFamilyCreator;
    }

    /// <summary>
    /// Assigned in Setup. Until then it is null, so any method that enumerates families before
    /// Setup throws.
    /// </summary>
    private ICollection<FirmwareFamily> FirmwareFamilies { get; set; } = null!;

    /// <summary>
    /// Set by InitializeExistingConfigurations or SetExistingConfigurationVersions. Identity
    /// lookups and version matching search this list.
    /// </summary>
    public ICollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; set; } = null!;

    /// <summary>
    /// Stays null until InitializeExistingConfigurations finishes. GetHardwareBase checks for that
    /// null, while AdaptWikiUrls does not.
    /// </summary>
    public ICollection<HardwareVersionType> AvailableHardwareTypes { get; set; } = null!;

    public Version ConfiguratorVersion { get; set; } = null!;

    /// <inheritdoc />
    public Result<Shared.XmlModels.Configuration> Provide()
    {
        if (_currentConfiguration == null)
        {
            return Result.Fail<Shared.XmlModels.Configuration>("Failed to parse configuration");
        }

        return Result.Ok(_currentConfiguration);
    }

    public void UnSelectAllConfigurations()
    {
        _currentConfiguration = null;
    }

    public Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(
        Guid deviceConfigurationIdentity,
        FwHwFeatures deviceAvailableFeatures,
        HardwareInformation hardwareInfo,
        string specCustomerName = "")
    {
        // An identity not in the list does not fail. It selects an empty configuration and returns
        // a new version object, which carries a freshly generated Guid, so Provide then succeeds
        // with an empty model.
        var configurationVersion = ExistingConfigurationVersions.FirstOrDefault(config => config.Identity == deviceConfigurationIdentity);
        if (configurationVersion == null)
        {
            _currentConfiguration = new Shared.XmlModels.Configuration();
            return Result.Ok(new ExistingConfigurationVersion());
        }

        // The translator is initialised with the matched family and customer before the document
        // is generated.
        Translator.Init(configurationVersion.FamilyName, specCustomerName);

        var doc = GenerateConfiguration(
            configurationVersion.HardwareVersion,
            configurationVersion.FmType,
            Version.Parse(configurationVersion.SoftwareVersion),
            deviceAvailableFeatures.GetFeatures(),
            configurationVersion.FamilyName,
            hardwareInfo,
            configurationVersion.Key?.SpecId ?? 1,
            specCustomerName);
        var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Shared.XmlModels.Configuration));
        // Turns the generated XML into the typed configuration model. A null result throws on the
        // next line instead of being stored.
        var deserializedConfiguration = (Shared.XmlModels.Configuration?)xmlSerializer.Deserialize(doc.CreateReader());
        ArgumentNullException.ThrowIfNull(deserializedConfiguration, nameof(deserializedConfiguration));

        // The family name is copied onto the model because GetUpdateConfigurationXDocument later
        // finds the family by it.
        deserializedConfiguration.FamilyName = configurationVersion.FamilyName;

        // A non-empty customer name clears every wiki URL; otherwise the URLs are rewritten
        // against the hardware's wiki URL.
        AdaptWikiUrls(deserializedConfiguration, !string.IsNullOrEmpty(specCustomerName));

        // The selection is replaced only after generation and deserialization succeed, so an
        // exception earlier keeps the previous selection.
        _currentConfiguration = deserializedConfiguration;

        return Result.Ok(configurationVersion);
    }

    public Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(Version infoConfigurationVersion, string infoHwVersion, int infoSpecId)
    {
        // Spec ids of 1 or less skip the permission check. A higher id fails when CanUse returns
        // null.
        if (_extensionsService.CanUse(infoSpecId) == null && infoSpecId > 1)
        {
            Log.Error($"Device usage is restricted. Could not find spec Id: {infoSpecId}");

            return Result.Fail<ExistingConfigurationVersion>($"Device usage is restricted. Could not find spec Id: {infoSpecId}");
        }

        if (string.IsNullOrEmpty(infoHwVersion))
        {
            Log.Error("Device did not provide either lowest configuration version or it's hardware version.");

            return Result.Fail<ExistingConfigurationVersion>("Device did not provide either lowest configuration version or it's hardware version.");
        }

        if (infoConfigurationVersion == null!)
        {
            Log.Error("Configuration version must be defined.");

            return Result.Fail<ExistingConfigurationVersion>("Configuration version must be defined.");
        }

        // The reported hardware string is swapped for the hardware type whose BaseOf names it, so
        // a base hardware is matched under that type's version header.
        infoHwVersion = GetHardwareBase(infoHwVersion);

        List<ExistingConfigurationVersion> supportedConfigurations;
        // With a spec id above 1, only versions whose key carries that spec id match. Otherwise
        // only versions with no key at all match, so spec-specific and plain configurations never
        // mix.
        if (infoSpecId > 1)
        {
            supportedConfigurations = ExistingConfigurationVersions.Where(configVersion =>
                    configVersion.HardwareVersion.Header.Equals(infoHwVersion, StringComparison.Ordinal) &&
                    configVersion.Key?.SpecId == infoSpecId)
                .ToList();
        }
        else
        {
            supportedConfigurations = ExistingConfigurationVersions.Where(configVersion =>
                    configVersion.HardwareVersion.Header.Equals(infoHwVersion, StringComparison.Ordinal) &&
                    configVersion.Key == null)
                .ToList();
        }

        // Candidates are tried newest first, and the first one not newer than the device's version
        // wins. Example: candidates 2.0, 1.5 and 1.2 with a device at 1.7 skip 2.0 and return 1.5.
        // A device at 1.0 matches none and falls through to the failure below.
        var orderedConfigurations = supportedConfigurations.OrderByDescending(sc => Version.Parse(sc.SoftwareVersion));

        // Both sides of the comparison go through ZeroOutUndefinedNumbers before they are
        // compared.
        var infoConfigVersionNormalized = infoConfigurationVersion.ZeroOutUndefinedNumbers();

        foreach (var supportedConfig in orderedConfigurations)
        {
            var existingConfigVersionNormalized = Version.Parse(supportedConfig.SoftwareVersion).ZeroOutUndefinedNumbers();

            if (existingConfigVersionNormalized <= infoConfigVersionNormalized)
            {
                return Result.Ok(supportedConfig);
            }
        }

        Log.Error("No supported configurations were found.");

        return Result.Fail<ExistingConfigurationVersion>("No supported configurations were found.");
    }

    public void InitializeExistingConfigurations(
        bool denormalizeHardwares = false,
        bool allowUnauthorizedSpecs = false)
    {
        // Fills each family's Configurations and hardware types from its own documents. The
        // results are only aggregated across families after the loop.
        foreach (var family in this.FirmwareFamilies)
        {
            using var baseExtensionMemoryStream = new MemoryStream();
            using var hardwareMemoryStream = new MemoryStream();
            {
                family.Documents.BaseExtensionDoc.Save(baseExtensionMemoryStream);
                family.Documents.HardwareDoc.Save(hardwareMemoryStream);

                // Save leaves each stream positioned at its end. Rewinding lets the variation
                // generator read the documents from the start instead of seeing an empty stream.
                baseExtensionMemoryStream.Seek(0, SeekOrigin.Begin);
                hardwareMemoryStream.Seek(0, SeekOrigin.Begin);
            }

            var variationList = _configurationVariationGenerator.GenerateConfigurationVariations(
                    baseExtensionMemoryStream, 
                    hardwareMemoryStream,
                    this._configurationSettings.ConfiguratorVersion,
                    family.Settings.FamilyName,
                    true,
                    allowUnauthorizedSpecs)
                .ToList();

            family.Configurations = variationList;

            Log.Info($"{family.Settings.FamilyName} Configuration variations generated: {variationList.Count}");

            _configurationFamilyCreator.SetFamilyHardwareTypes(family);
        }

        // The combined results replace ExistingConfigurationVersions. AvailableHardwareTypes is
        // published only after the duplicate hardware version check has run on the combined list.
        ExistingConfigurationVersions = _configurationFamilyCreator.GetFamiliesConfigurations(this.FirmwareFamilies);

        var familiesHardwareTypes = _configurationFamilyCreator.GetFamiliesHardwareTypes(this.FirmwareFamilies);

        _configurationFamilyCreator.ValidateFamiliesDuplicateHardwareVersions(familiesHardwareTypes);

        this.AvailableHardwareTypes = familiesHardwareTypes;
    }

    /// <inheritdoc />
    public XDocument? GetUpdateConfigurationXDocument()
    {
        // Requires a current selection, since the family name is read from it. Returns null when
        // no family has that name.
        return FirmwareFamilies.FirstOrDefault(x => x.Settings.FamilyName == _currentConfiguration!.FamilyName)?.Documents
            .UpdateConfigurationDoc;
    }

    public void Setup()
    {
        ConfiguratorVersion = _configurationSettings.ConfiguratorVersion;
        // Must run before InitializeExistingConfigurations, GenerateConfiguration and
        // GetUpdateConfigurationXDocument, which all enumerate FirmwareFamilies.
        FirmwareFamilies = _configurationFamilyCreator.CreateFamilies(_configurationSettings.FamiliesSettings);
    }

    public XDocument GenerateConfiguration(
        HardwareVersion hardwareVersion,
        string fmType,
        Version softwareVersion,
        IEnumerable<int> featureSet,
        string familyName,
        HardwareInformation hardwareInformation,
        int specId = 1,
        string specCustomer = "")
    {
        // Throws when the family name is unknown instead of returning an empty document.
        var family = this.FirmwareFamilies.FirstOrDefault(x => x.Settings.FamilyName == familyName)
                     ?? throw new InvalidConfigurationException("Unable to find " + familyName + " family in generated configurations");

        // The base, collections and templates documents are edited below, so they are copied
        // first. This leaves the family's stored documents unchanged for later calls.
        var baseDocumentCopy = new XDocument(family.Documents.BaseDoc);
        var baseExtensionDoc = family.Documents.BaseExtensionDoc;
        var collectionsDoc = new XDocument(family.Documents.CollectionsDoc);
        var listsDoc = family.Documents.ListsDoc;

        var baseExtension = _baseExtensionFactory.BuildBaseExtension(baseExtensionDoc.Root, family.Documents.SpecFiles, family.Documents.ExpFiles);
        var templatesDoc = new XDocument(family.Documents.TemplatesDoc);

        var hardwareVersionName = hardwareVersion.Version;
        // These attributes later filter collection items and adjust the geofencing DOUT list
        // count.
        var attributeListToBeFiltered = hardwareVersion.ParseAttributes();

        // Only software entries that pass the software version and configurator version filter
        // contribute add, remove, modify and header data.
        var filteredSoftwares = this._configurationCompiler.FilterValidSoftwares(baseExtension.Softwares, softwareVersion, ConfiguratorVersion);

        (ICollection<XElement> add, ICollection<XElement> remove) addRemoveItems;
        ICollection<XElement> modify;
        // With inheritance on, add and remove items are gathered along the parsed hardware
        // inheritance hierarchy. Otherwise they come from the exact hardware version name.
        if (this._configurationSettings.InheritanceEnabled)
        {
            var hardwareSoftwarePairs = this._configurationParser.ParseHardwareInheritanceHierarchy(filteredSoftwares, hardwareVersionName).ToList();
            addRemoveItems = this._configurationCompiler.CollectAddRemoveItems(hardwareSoftwarePairs, specId);
        }
        else
        {
            addRemoveItems = this._configurationCompiler.CollectAddRemoveItems(filteredSoftwares, hardwareVersionName, specId);
        }
        
        // Modify items always use the exact hardware version name, whether inheritance is on or
        // off.
        modify = this._configurationCompiler.CollectModifyItems(filteredSoftwares, hardwareVersionName, specId);
        var addItems = this._configurationCompiler.SimplifyAddItems(addRemoveItems.add, true);

        // Elements carrying a Guid attribute form the working set. Newly added elements join it,
        // so the following modify and remove steps can also target them.
        var elementsWithGuid = baseDocumentCopy.Descendants().Where(d => (string?)d.Attribute("Guid") != null).ToList();
        var addedElements = this._configurationCompiler.AddElements(elementsWithGuid, addItems);
        elementsWithGuid.AddRange(addedElements);
        this._configurationCompiler.ModifyElements(elementsWithGuid, modify);
        this._configurationCompiler.RemoveElements(elementsWithGuid, addRemoveItems.remove);

        // The order matters here: add, then modify, then remove, then base duplicate removal by
        // spec id.
        this._configurationCompiler.RemoveBaseDuplicates(baseDocumentCopy.Root, specId);

        // Removed items are stripped from the templates before the templates are merged into the
        // base, so they do not come back through the merge.
        this._configurationCompiler.RemoveElementsFromTemplate(templatesDoc, addRemoveItems.remove);
        this._configurationCompiler.RemoveCollectionItemsByAttributes(collectionsDoc.Root, attributeListToBeFiltered);
        this._configurationCompiler.AdjustGeofencingDoutListCount(baseDocumentCopy.Root, attributeListToBeFiltered);

        // Customer-specific feature removal runs only when a customer name is given.
        if (!string.IsNullOrEmpty(specCustomer))
        {
            _configurationCompiler.RemoveSpecCustomerFeatures(baseDocumentCopy.Root, specCustomer);
        }

        this._configurationCompiler.HideCollectionItemsBySpecIdAttributes(collectionsDoc.Root, specId);
        this._configurationCompiler.AddTemplates(baseDocumentCopy.Root, templatesDoc.Root);
        this._configurationCompiler.AddCollectionsAndLists(baseDocumentCopy.Root, collectionsDoc.Root, listsDoc.Root, attributeListToBeFiltered);

        // These clean-up and feature or hardware-option filters run after the templates,
        // collections and lists are merged, so merged content is filtered too.
        this._configurationCompiler.RemovePlaceholdersAndComments(baseDocumentCopy.Root);
        this._configurationCompiler.RemoveElementsIfFeaturesDoNotMatch(baseDocumentCopy.Root, featureSet.ToList());
        this._configurationCompiler.RemoveElementsIfHardwareOptionsDoNotMatch(baseDocumentCopy.Root, hardwareInformation.HardwareOptionValues);

        // The header comes from the last software entry that passed the filter. If none passed,
        // the document gets no header elements.
        var lastValidConfiguration = filteredSoftwares.LastOrDefault();
        if (lastValidConfiguration != null)
        {
            this._configurationCompiler.AddHeaderElements(baseDocumentCopy.Root, softwareVersion.ToString(), lastValidConfiguration.Title, hardwareVersion.Header, fmType, specId);
        }

        // The finished document is checked against the regex rules for each parameter type before
        // it is returned.
        this._configurationValidation.ValidateRegexByParameterType(baseDocumentCopy);
        
        return baseDocumentCopy;
    }

    private void AdaptWikiUrls(Shared.XmlModels.Configuration configuration, bool disableUrls)
    {
        // Uses the wiki URL of the first hardware type whose FmType matches the configuration.
        // When none matches, an empty string is passed to the adapter.
        var hardwareWikiUrl = AvailableHardwareTypes.FirstOrDefault(h => h.FmType.Equals(configuration.FmType))?.WikiUrl ?? string.Empty;

        // Only UI controls, IO configurations and geozone collections that already have a wiki URL
        // are touched. Empty ones are left as they are.
        var uiControls = configuration.ViewConfigurations
            .SelectMany(x => x.UiControls)
            .Where(x => !string.IsNullOrEmpty(x.WikiUrl)).ToList();

        foreach (var control in uiControls)
        {
            control.WikiUrl = disableUrls ? null : WikiUrlAdapter.Change(control.WikiUrl, hardwareWikiUrl);
        }

        var ioConfigurations = configuration.IoConfigurations
            .Where(x => !string.IsNullOrEmpty(x.WikiUrl)).ToList();

        foreach (var ioConfiguration in ioConfigurations)
        {
            ioConfiguration.WikiUrl = disableUrls ? null : WikiUrlAdapter.Change(ioConfiguration.WikiUrl, hardwareWikiUrl);
        }

        var geozoneCollections = configuration.GeofencingConfigurations
            .Select(x => x.GeozoneCollection)
            .Where(x => !string.IsNullOrEmpty(x.WikiUrl)).ToList();

        foreach (var geozoneCollection in geozoneCollections)
        {
            geozoneCollection.WikiUrl = disableUrls ? null : WikiUrlAdapter.Change(geozoneCollection.WikiUrl, hardwareWikiUrl);
        }
    }

    public void SetExistingConfigurationVersions(IEnumerable<ExistingConfigurationVersion> versions)
    {
        // Replaces the list with an ObservableCollection built from the given sequence.
        ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>(versions);
    }

    private string GetHardwareBase(string hardwareVersion)
    {
        // Before InitializeExistingConfigurations has run there are no hardware types, so the
        // input is returned unchanged.
        if (AvailableHardwareTypes == null)
        {
            return hardwareVersion;
        }

        // BaseOf is compared case-insensitively, and entries with no BaseOf never match. Example:
        // input "ab" and a type with BaseOf "AB" and Version "CD" give "CD"; with no such type,
        // "ab" is returned unchanged.
        var hardwareType = AvailableHardwareTypes.FirstOrDefault(h => h.BaseOf?.Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase) ?? false);
        if (hardwareType == null)
        {
            return hardwareVersion;
        }

        return hardwareType.Version;
    }
}
