/*
 * Runs IConfigurationProvider over the sample FMB family copied to the test output, wired through
 * Host as the example program does. Each test follows the same order: initialize, list versions,
 * pick a supported one, select it with features and hardware options, then Provide. Every test
 * builds its own provider. The Registry collection keeps these tests from running in parallel with
 * other tests of that collection.
 */
using Configuration.Generator.Example;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Tests;

/// <summary>The provider's jobs on the sample family FMB, wired as the host wires them.</summary>
[Collection("Registry")]
public class ConfigurationProviderTests
{
    private static FamilySettings FolderFamily => Host.FamilyFromFolder(Path.Combine(AppContext.BaseDirectory, "Configurations", "FMB"));

    /// <summary>
    /// SetAllowedKey unlocks the given spec before the provider loads versions. With the default 0,
    /// only spec-1 versions appear, as the tests below show.
    /// </summary>
    private static IConfigurationProvider Initialized(FamilySettings family, int allowedSpec = 0, bool inheritance = false)
    {
        var extensionsService = new ExtensionsService();
        extensionsService.SetAllowedKey(allowedSpec);
        var provider = Host.CreateProvider(new HostSettings(inheritance, family), extensionsService);
        provider.InitializeExistingConfigurations();
        return provider;
    }

    /// <summary>
    /// Formats each version as the example host does, showing spec 1 where there is no key, and
    /// sorts so comparisons ignore load order.
    /// </summary>
    private static string[] Versions(IConfigurationProvider provider) => provider.ExistingConfigurationVersions
        .Select(v => $"{v.SoftwareVersion} {v.HardwareVersion.Header} {v.FmType} {v.Key?.SpecId ?? 1}")
        .Order()
        .ToArray();

    /// <summary>
    /// Compiles with feature 3 and the BT option. Value throws if the version lookup or Provide
    /// failed, so any refusal fails the test.
    /// </summary>
    private static Shared.XmlModels.Configuration Compile(IConfigurationProvider provider, string hardware, string firmware, int specId)
    {
        var version = provider.GetSupportedConfigurationVersion(Version.Parse(firmware), hardware, specId).Value;
        var features = new FwHwFeatures();
        features.Enable(3);
        var hardwareInformation = new HardwareInformation();
        hardwareInformation.Set(["BT"]);

        Assert.True(provider.SetCurrentConfigurationByIdentity(version.Identity, features, hardwareInformation).IsSuccess);
        return provider.Provide().Value;
    }

    /// <summary>
    /// Single throws when the view is missing or named twice.
    /// </summary>
    private static int[] Controls(Shared.XmlModels.Configuration configuration, string view) =>
        configuration.ViewConfigurations.Single(v => v.Name == view).UiControls.Select(c => c.ParameterId).ToArray();

    [Fact]
    public void Families_LoadTheSameFromFolderAndFromBrandAssembly()
    {
        var fromFolder = Initialized(FolderFamily);
        var fromAssembly = Initialized(Host.FamilyFromBrand("FMB"));

        Assert.Equal(Versions(fromFolder), Versions(fromAssembly));
        Assert.Equal(fromFolder.AvailableHardwareTypes.Select(t => t.Version), fromAssembly.AvailableHardwareTypes.Select(t => t.Version));
    }

    [Fact]
    public void ExistingConfigurationVersions_SpanTheChainAndKeepLockedSpecsOut()
    {
        // Unlocking spec 2 adds five versions. FMB:3 has none of them, and FMB:5 appears only
        // under 1.1.
        string[] unlocked = ["1.0 FMB120 FMB120 2", "1.0 FMB:2 FMB920 2", "1.1 FMB120 FMB120 2", "1.1 FMB:2 FMB920 2", "1.1 FMB:5 FMB140 2"];
        string[] open =
        [
            "1.0 FMB120 FMB120 1", "1.0 FMB:2 FMB920 1", "1.0 FMB:3 FMB130 1",
            "1.1 FMB120 FMB120 1", "1.1 FMB:2 FMB920 1", "1.1 FMB:5 FMB140 1", "1.1 FMB:3 FMB130 1",
        ];

        Assert.Equal(open.Order(), Versions(Initialized(FolderFamily)));
        Assert.Equal(open.Concat(unlocked).Order(), Versions(Initialized(FolderFamily, allowedSpec: 2)));
        Assert.Equal(["FMB:1", "FMB:2", "FMB:3", "FMB:5"], Initialized(FolderFamily).AvailableHardwareTypes.Select(t => t.Version));
    }

    [Fact]
    public void GetSupportedConfigurationVersion_PicksNewestNotNewerThanDevice()
    {
        var provider = Initialized(FolderFamily);

        // Firmware 1.0.5 gets 1.0 and firmware 1.5 gets 1.1, the newest version not newer than the
        // device. The unlisted FMB:7 still resolves to FMB920.
        Assert.Equal("1.0", provider.GetSupportedConfigurationVersion(new Version(1, 0, 5), "FMB120", 1).Value.SoftwareVersion);
        Assert.Equal("1.1", provider.GetSupportedConfigurationVersion(new Version(1, 5), "FMB120", 1).Value.SoftwareVersion);
        Assert.Equal("FMB920", provider.GetSupportedConfigurationVersion(new Version(1, 1), "FMB:7", 1).Value.FmType);
    }

    [Theory]
    [InlineData(false, new[] { 1001, 1002 })]
    [InlineData(true, new[] { 1001, 1002, 1900 })]
    public void SetCurrentConfigurationByIdentity_WithInheritanceTakesTheExtendedHardwaresItems(bool inheritance, int[] controls)
    {
        // Only with inheritance does FMB:5 take control 1900 from the hardware it extends.
        var configuration = Compile(Initialized(FolderFamily, inheritance: inheritance), "FMB:5", "1.1", 1);

        Assert.Equal(controls, Controls(configuration, "System"));
    }

    [Theory]
    [InlineData("", "1.1", 1, "Device did not provide either lowest configuration version or it's hardware version.")]
    [InlineData("FMB120", "1.1", 2, "Device usage is restricted. Could not find spec Id: 2")]
    [InlineData("XYZ:1", "1.1", 1, "No supported configurations were found.")]
    [InlineData("FMB:5", "1.0", 1, "No supported configurations were found.")]
    public void GetSupportedConfigurationVersion_Refuses(string hardware, string firmware, int specId, string error)
    {
        // The rows cover four refusals: empty hardware; spec 2 not unlocked, since the helper
        // allows 0; a hardware the family lacks; and FMB:5 with firmware 1.0, which is older than
        // its only software, 1.1.
        var result = Initialized(FolderFamily).GetSupportedConfigurationVersion(Version.Parse(firmware), hardware, specId);

        Assert.Equal(error, result.Error);
    }

    [Fact]
    public void SetCurrentConfigurationByIdentity_WithUnknownIdentitySelectsAnEmptyConfiguration()
    {
        var provider = Initialized(FolderFamily);

        // An unknown identity is not refused; it selects a configuration with no views.
        Assert.True(provider.SetCurrentConfigurationByIdentity(Guid.NewGuid(), new FwHwFeatures(), new HardwareInformation()).IsSuccess);
        Assert.Empty(provider.Provide().Value.ViewConfigurations);
    }

    [Fact]
    public void SetCurrentConfigurationByIdentity_TemplateRemovalDoesNotCarryIntoTheNextCompile()
    {
        var provider = Initialized(FolderFamily);

        // The 1.1 compile drops the operand from the IO template, yet the next 1.0 compile still
        // gets operand 50001. Each compile therefore starts from unmodified templates.
        Assert.Null(Compile(provider, "FMB120", "1.1", 1).IoConfigurations.Single().IoItems.Single().OperandUiControl);
        Assert.Equal(50001, Compile(provider, "FMB120", "1.0", 1).IoConfigurations.Single().IoItems.Single().OperandUiControl.ParameterId);
    }

    [Fact]
    public void SetCurrentConfigurationByIdentity_CompilesChainHardwareAndSpec()
    {
        var provider = Initialized(FolderFamily, allowedSpec: 2);

        var configuration = Compile(provider, "FMB120", "1.1", 2);
        Assert.Equal(("1.1", "FMB120", "FMB120", 2), (configuration.Version, configuration.HwVersion, configuration.FmType, configuration.SpecId));
        Assert.Equal([1001, 1002], Controls(configuration, "System"));
        Assert.Equal([1100], Controls(configuration, "Data"));
        Assert.Equal("Link timeout", configuration.ViewConfigurations.Single(v => v.Name == "Data").UiControls[0].Label);
        Assert.Equal([4000, 4100, 4200, 4300], Controls(configuration, "SMS"));

        var ignition = configuration.ViewConfigurations[0].UiControls[0];
        Assert.Equal("https://wiki.example.com/FMB120/System_settings", ignition.WikiUrl);
        Assert.All(ignition.CollectionConfiguration.CollectionItems, item => Assert.True(item.Visible));
        Assert.Equal("2", ignition.CollectionConfiguration.CollectionItems[1].SpecId);
        var list = configuration.ViewConfigurations[2].UiControls[0].ListConfiguration;
        // A list without limits spans the full double range.
        Assert.Equal(("AuthorizedNumbers", double.MinValue, double.MaxValue), (list.Name, list.Min, list.Max));
        Assert.Equal("UpdateConfiguration", provider.GetUpdateConfigurationXDocument()!.Root!.Name.LocalName);

        // Reusing the provider for FMB:3 at spec 1 yields two IO items whose priority controls
        // carry the same three texts.
        var ioItems = Compile(provider, "FMB:3", "1.1", 1).IoConfigurations.Single().IoItems;
        Assert.Equal([50000, 50100], ioItems.Select(i => i.IoId));
        Assert.All(ioItems, item => Assert.Equal(["Disabled", "Low", "High"],
            item.PriorityUiControl.CollectionConfiguration.CollectionItems.Select(i => i.Text)));

        // After unselecting, Provide has nothing to compile and fails.
        provider.UnSelectAllConfigurations();
        Assert.True(provider.Provide().IsFailure);
    }
}
