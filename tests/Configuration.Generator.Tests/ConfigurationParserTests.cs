/*
 * Builds softwares from inline BaseExtensions XML through the factory chain of SpecFactory,
 * HardwareFactory with HardwareVersionInterpreter, and SoftwareFactory. It then checks three
 * things: how ConfigurationParser pairs hardware with older softwares through Extends, how the two
 * spec factories take patches, and where XElementParser's strict and loose readers throw.
 */
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Factories;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Services;

namespace Configuration.Generator.Tests;

/// <summary>The base extension's parsing: factories, element parser and the hardware inheritance hierarchy.</summary>
public class ConfigurationParserTests
{
    private static readonly XElementParser ElementParser = new();

    private readonly ConfigurationParser _parser = new(new ConfigurationFilter(new ExtensionsService()));

    /// <summary>
    /// Builds two softwares, 1.0 and 1.1 with DiffFor 1.0, each holding the given Hardware XML.
    /// </summary>
    private static List<Software> Softwares(string hardwares10, string hardwares11)
    {
        var specFactory = new SpecFactory(ElementParser);
        var softwareFactory = new SoftwareFactory(
            new HardwareFactory(specFactory, ElementParser, new HardwareVersionInterpreter()), ElementParser, specFactory);
        var root = XElement.Parse($"""
            <BaseExtensions>
              <Software Version="1.0" Title="A">{hardwares10}</Software>
              <Software Version="1.1" Title="B" DiffFor="1.0">{hardwares11}</Software>
            </BaseExtensions>
            """);

        return softwareFactory.BuildSoftwares(root.Elements().ToList(), [], []);
    }

    [Fact]
    public void ParseHardwareInheritanceHierarchy_PairsOlderSoftwaresWithTheExtendedHardware()
    {
        var softwares = Softwares("""<Hardware Version="FMB:[1-2]" />""", """<Hardware Version="FMB:5" Extends="FMB:1" />""");

        // FMB:5 extends FMB:1, which 1.0 defines through the range [1-2]. The pairs therefore run
        // oldest first: FMB:1 with 1.0, then FMB:5 with 1.1.
        var pairs = _parser.ParseHardwareInheritanceHierarchy(softwares, "FMB:5");

        Assert.Equal(["FMB:1 1.0", "FMB:5 1.1"], pairs.Select(p => $"{p.HardwareVersion} {p.Software.Version}"));
    }

    [Theory]
    [InlineData("""<Hardware Version="FMB:2" />""", "Cannot extend hardware 'FMB:1' since it has not been defined.")]
    [InlineData("""<Hardware Version="FMB:[1-5]" />""", "Hardware 'FMB:5' has already been defined, it cannot inherit FMB:1.")]
    public void ParseHardwareInheritanceHierarchy_RefusesUndefinedOrRedefinedHardware(string olderHardware, string error)
    {
        var softwares = Softwares(olderHardware, """<Hardware Version="FMB:5" Extends="FMB:1" />""");

        // ToList forces the sequence, so the check runs inside Assert.Throws even if the pairs are
        // produced lazily. The first row lacks FMB:1, and the second already covers FMB:5 with
        // [1-5].
        var exception = Assert.Throws<InvalidConfigurationException>(() => _parser.ParseHardwareInheritanceHierarchy(softwares, "FMB:5").ToList());

        Assert.Equal(error, exception.Message);
    }

    [Fact]
    public void SpecFactories_TakePatchesFromSpecFilesOrInlineItems()
    {
        var element = XElement.Parse("""<Hardware><Spec Id="2" PatchNo="1" /><Spec Id="3"><Add><Item Guid="X" /></Add></Spec></Hardware>""");
        var specFile = new SpecFile(2);
        specFile.Patches.Add(new Patch(1, [new XElement("Item")], [], []));

        var fromFiles = new SpecFactory(ElementParser).BuildSpecs(element.Elements().ToList(), [specFile]);
        var inline = new OldSpecFactory(ElementParser).BuildSpecs(element.Elements().ToList(), []);

        // SpecFactory takes spec 2's single item from the file patch numbered 1 and spec 3's from
        // its inline Add. OldSpecFactory reads only inline items, leaving spec 2 empty.
        // SpecFactory throws when no file supplies the patch.
        Assert.Equal([(2, 1), (3, 1)], fromFiles.Select(s => (s.Id, s.AddItems.Count)));
        Assert.Equal([(2, 0), (3, 1)], inline.Select(s => (s.Id, s.AddItems.Count)));
        Assert.Throws<InvalidConfigurationException>(() => new SpecFactory(ElementParser).BuildSpecs(element.Elements().ToList(), []));
    }

    [Fact]
    public void XElementParser_StrictThrowsWhereLooseGivesNull()
    {
        var element = XElement.Parse("""<Software Version="x" Id="2" />""");

        // Loose readers give null only for an absent attribute; a present but malformed Version
        // still throws, as the lines below show. Strict readers also throw when the attribute is
        // absent.
        Assert.Null(ElementParser.ParseVersionLoose(element, "DiffFor"));
        Assert.Null(ElementParser.ParseAttributeLoose(element, "Title"));
        Assert.Equal(2, ElementParser.ParseIntStrict(element, "Id"));
        Assert.Throws<InvalidConfigurationException>(() => ElementParser.ParseVersionStrict(element, "DiffFor"));
        Assert.Throws<InvalidConfigurationException>(() => ElementParser.ParseVersionStrict(element, "Version"));
        Assert.Throws<InvalidConfigurationException>(() => ElementParser.ParseVersionLoose(element, "Version"));
        Assert.Throws<InvalidConfigurationException>(() => ElementParser.ParseIntStrict(element, "Version"));
        Assert.Throws<InvalidConfigurationException>(() => ElementParser.ParseAttributeStrict(element, "Title"));
    }
}
