using System.Xml.Linq;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Services;

namespace Configuration.Generator.Tests;

public class ConfigurationCompilerTests
{
    private readonly ConfigurationCompiler _compiler =
        new(new ConfigurationFormatter(), new ConfigurationParser(new ConfigurationFilter(new ExtensionsService())));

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
}
