/*
 * Exercises ConfigurationCompiler's individual XML steps one at a time. Each runs on a small
 * inline XElement or XDocument that the step edits in place, and the result is read back through
 * element names, attributes or the ParameterIds helper. The compiler is built from a formatter and
 * a parser over a filter with a fresh ExtensionsService. No family files are loaded, so each test
 * sees only its own XML.
 */
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Services;

namespace Configuration.Generator.Tests;

public class ConfigurationCompilerTests
{
    private readonly ConfigurationCompiler _compiler =
        new(new ConfigurationFormatter(), new ConfigurationParser(new ConfigurationFilter(new ExtensionsService())));

    /// <summary>
    /// Lists the ParameterId values of all descendants in document order, skipping elements that
    /// lack the attribute.
    /// </summary>
    private static IEnumerable<string> ParameterIds(XElement element) =>
        element.Descendants().Select(d => (string?)d.Attribute("ParameterId")).OfType<string>();

    [Fact]
    public void ModifyElements_GivesEachTargetOnlyItsOwnItem()
    {
        var root = XElement.Parse("""
            <Configuration>
              <ViewConfiguration Guid="V1"><UiControl ParameterId="100" /></ViewConfiguration>
              <ViewConfiguration Guid="V2"><TextBox ParameterId="200" /></ViewConfiguration>
            </Configuration>
            """);
        // Each Item names its target by Guid. The assertions expect V1's UiControl 100 to give way
        // to 1900, while V2's TextBox stays and 2900 is added after it; neither Set reaches the
        // other view.
        var modify = new[]
        {
            XElement.Parse("""<Item Guid="V1"><Set><UiControl ParameterId="1900" /></Set></Item>"""),
            XElement.Parse("""<Item Guid="V2"><Set><UiControl ParameterId="2900" /></Set></Item>"""),
        };

        _compiler.ModifyElements(root.Elements().ToList(), modify);

        var views = root.Elements().ToList();
        Assert.Equal(["1900"], ParameterIds(views[0]));
        Assert.Equal(["200", "2900"], ParameterIds(views[1]));
    }

    [Theory]
    [InlineData("1.2", "1.0 1.1 1.2")]
    [InlineData("2.0", "2.0")]
    [InlineData("3.0", "")]
    public void FilterValidSoftwares_FollowsTheDiffForChainOldestFirst(string version, string chain)
    {
        // DiffFor stays null for a base software. Here 1.1 and 1.2 chain back to 1.0, while 2.0
        // starts a chain of its own.
        Software Software(string v, string? diffFor = null) =>
            new() { Version = Version.Parse(v), DiffFor = diffFor == null ? null! : Version.Parse(diffFor) };
        Software[] softwares = [Software("1.0"), Software("1.1", "1.0"), Software("1.2", "1.1"), Software("2.0")];

        var filtered = _compiler.FilterValidSoftwares(softwares, Version.Parse(version), new Version(1, 0));

        // For 1.2 the walk goes 1.2 to 1.1 to 1.0 and is returned oldest first. For 2.0 the result
        // is only itself, and the unknown 3.0 yields nothing.
        Assert.Equal(chain, string.Join(" ", filtered.Select(s => s.Version)));
    }

    [Fact]
    public void SimplifyAddItems_MergesAnItemAddedIntoAnEarlierAddedElement()
    {
        // Item Q targets the Group with Guid Q that item P adds, so the two merge into P alone.
        // The expected order puts Q's control 2 ahead of the group's existing control 1.
        XElement[] items =
        [
            XElement.Parse("""<Item Guid="P"><Group Guid="Q"><UiControl ParameterId="1" /></Group></Item>"""),
            XElement.Parse("""<Item Guid="Q"><UiControl ParameterId="2" /></Item>"""),
        ];

        var simplified = _compiler.SimplifyAddItems(items, false).ToList();

        Assert.Equal(["P"], simplified.Select(i => (string?)i.Attribute("Guid")));
        Assert.Equal(["2", "1"], ParameterIds(simplified[0]));
    }

    [Fact]
    public void RemoveBaseDuplicates_KeepsTheLastButSparesDependentAndIfElements()
    {
        var root = XElement.Parse("""
            <Configuration>
              <UiControl ParameterId="5" Label="old" /><UiControl ParameterId="5" Label="new" />
              <If ParameterId="6" /><If ParameterId="6" />
              <UiControl ParameterId="7" VisibilityDependOn="1" /><UiControl ParameterId="7" VisibilityDependOn="2" />
            </Configuration>
            """);

        // With 1, all six elements remain. With 2, only the plain UiControl pair with ParameterId
        // 5 collapses to its later copy; the If pair and the pair carrying VisibilityDependOn both
        // stay, leaving five elements.
        _compiler.RemoveBaseDuplicates(root, 1);
        Assert.Equal(6, root.Elements().Count());

        _compiler.RemoveBaseDuplicates(root, 2);
        Assert.Equal(["new", null, null, null, null], root.Elements().Select(e => (string?)e.Attribute("Label")));
    }

    [Fact]
    public void RemoveElementsIfFeaturesDoNotMatch_KeepsOnlyPresentFeatures()
    {
        var root = XElement.Parse("""<Configuration><A Feature="3" /><B Feature="4" /><C /></Configuration>""");

        // Feature 3 is present, so A stays, B with feature 4 goes, and C without the attribute
        // stays. A non-numeric Feature throws rather than being dropped.
        _compiler.RemoveElementsIfFeaturesDoNotMatch(root, [3]);
        Assert.Equal(["A", "C"], root.Elements().Select(e => e.Name.LocalName));

        var invalid = XElement.Parse("""<Configuration><A Feature="x" /></Configuration>""");
        Assert.Throws<InvalidConfigurationException>(() => _compiler.RemoveElementsIfFeaturesDoNotMatch(invalid, [3]));
    }

    [Theory]
    [InlineData("", "C D")]
    [InlineData("bt", "A C D")]
    public void RemoveElementsIfHardwareOptionsDoNotMatch_KeepsPresentOptions(string options, string kept)
    {
        var root = XElement.Parse("""
            <Configuration><A HardwareInformation="BT" /><B HardwareInformation="CAN" /><C HardwareInformation="" /><D /></Configuration>
            """);

        // An empty or absent HardwareInformation keeps C and D in both rows. The lower-case "bt"
        // still keeps A, so the option match ignores case.
        _compiler.RemoveElementsIfHardwareOptionsDoNotMatch(root, options.Split(',', StringSplitOptions.RemoveEmptyEntries));

        Assert.Equal(kept, string.Join(" ", root.Elements().Select(e => e.Name.LocalName)));
    }

    [Theory]
    [InlineData(1, "false true")]
    [InlineData(2, "true false")]
    [InlineData(3, "true true")]
    public void HideCollectionItemsBySpecIdAttributes_FollowsOnlyForAndRemovedFromSpecs(int specId, string visible)
    {
        var root = XElement.Parse("""
            <Collections><CollectionConfiguration>
              <CollectionItem OnlyForSpecs="2, 3" /><CollectionItem RemovedFromSpecs="2" />
            </CollectionConfiguration></Collections>
            """);

        // OnlyForSpecs "2, 3" hides the first item for spec 1, and RemovedFromSpecs "2" hides the
        // second for spec 2; spec 3 shows both. The space after the comma does not stop the match.
        _compiler.HideCollectionItemsBySpecIdAttributes(root, specId);

        Assert.Equal(visible, string.Join(" ", root.Descendants("CollectionItem").Select(i => (string?)i.Attribute("Visible"))));
    }

    [Fact]
    public void RemoveSpecCustomerFeatures_HidesIoRemovesOthersAndDisables()
    {
        var root = XElement.Parse("""
            <Configuration>
              <IO ShowFor="OTHER" /><IO ShowFor="ACME,OTHER" />
              <UiControl ParameterId="1" ShowFor="OTHER" /><UiControl ParameterId="2" ShowFor="ACME" />
              <UiControl ParameterId="3" DisabledFor="ACME" />
            </Configuration>
            """);

        // For customer ACME, the IO shown only for OTHER is hidden with Visible=false rather than
        // removed. The UiControl shown only for OTHER is removed, and DisabledFor ACME gives
        // control 3 Disabled=true.
        _compiler.RemoveSpecCustomerFeatures(root, "ACME");

        Assert.Equal(["false", null], root.Elements("IO").Select(e => (string?)e.Attribute("Visible")));
        Assert.Equal(["2", "3"], ParameterIds(root));
        Assert.Equal("true", (string?)root.Elements().Last().Attribute("Disabled"));
    }

    [Theory]
    [InlineData("DOUT1,DOUT2,BT", "2")]
    [InlineData("BT", "4")]
    public void AdjustGeofencingDoutListCount_CountsTheHardwaresDouts(string attributes, string count)
    {
        var root = XElement.Parse("""<Configuration><Geofencing><Geozones><DoutList ItemsCount="4" /></Geozones></Geofencing></Configuration>""");

        // Two DOUT attributes set ItemsCount to 2; with none, the existing 4 is left unchanged.
        _compiler.AdjustGeofencingDoutListCount(root, attributes.Split(',').ToList());

        Assert.Equal(count, (string?)root.Descendants("DoutList").Single().Attribute("ItemsCount"));
    }

    [Fact]
    public void RemovePlaceholdersAndComments_LeavesTheRest()
    {
        var root = XElement.Parse("""<Configuration><!-- note --><View><Placeholder Guid="P" /><UiControl /></View></Configuration>""");

        _compiler.RemovePlaceholdersAndComments(root);

        // Both the comment and the Placeholder are gone, while the UiControl and its parent stay.
        Assert.Equal("""<Configuration><View><UiControl /></View></Configuration>""", root.ToString(SaveOptions.DisableFormatting));
    }

    [Theory]
    [InlineData(1, "Version HwVersion Title FmType View")]
    [InlineData(2, "Version HwVersion Title FmType SpecId View")]
    public void AddHeaderElements_WritesSpecIdOnlyWhenNotOne(int specId, string elements)
    {
        var root = XElement.Parse("<Configuration><View /></Configuration>");

        // The header elements go in front of the existing View in the order Version, HwVersion,
        // Title, FmType. SpecId is added after FmType only when the spec is not 1.
        _compiler.AddHeaderElements(root, "1.1", "FMB 1.1", "FMB:1", "FMB120", specId);

        Assert.Equal(elements, string.Join(" ", root.Elements().Select(e => e.Name.LocalName)));
    }

    [Fact]
    public void RemoveElementsFromTemplate_RemovesTheRemovedGuids()
    {
        var templates = XDocument.Parse("""<IOTemplates><IOTemplate Name="T"><IOItem><Priority Guid="G1" /><Operand Guid="G2" /></IOItem></IOTemplate></IOTemplates>""");

        // Only the Priority whose Guid matches a removal item is removed; the Operand with G2
        // stays in the template.
        _compiler.RemoveElementsFromTemplate(templates, [XElement.Parse("""<Item Guid="G1" />""")]);

        Assert.Equal(["G2"], templates.Descendants("IOItem").Elements().Select(e => (string?)e.Attribute("Guid")));
    }
}
