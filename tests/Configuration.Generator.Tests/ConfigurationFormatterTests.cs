/*
 * Checks ConfigurationFormatter's collection handling. ParseChildrenToDictionary indexes the
 * Collections fixture by Name, and MatchAndAddElements attaches the named collection to a control
 * and corrects a masked Default against the hardware attributes given.
 */
using System.Xml.Linq;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Tests;

public class ConfigurationFormatterTests
{
    private readonly ConfigurationFormatter _formatter = new();

    /// <summary>
    /// A new instance is built for each test, so the duplicate added in one test does not reach the
    /// others. Item 1 exists only for hardware with the BT attribute.
    /// </summary>
    private readonly XElement _collections = XElement.Parse("""
        <Collections>
          <CollectionConfiguration Name="Sources" Mask="1">
            <CollectionItem Value="0" /><CollectionItem Value="1" HWAttribute="BT" /><CollectionItem Value="2" />
          </CollectionConfiguration>
        </Collections>
        """);

    [Fact]
    public void ParseChildrenToDictionary_RefusesADuplicateName()
    {
        _collections.Add(new XElement("CollectionConfiguration", new XAttribute("Name", "Sources")));

        var exception = Assert.Throws<InvalidConfigurationException>(() =>
            _formatter.ParseChildrenToDictionary(_collections, "CollectionConfiguration", "Name"));

        // The duplicate Name is reported as an invalid element.
        Assert.True(exception.HasInvalidElement);
    }

    [Fact]
    public void MatchAndAddElements_RefusesAControlNamingAMissingCollection()
    {
        var control = XElement.Parse("""<UiControl Collection="Missing" />""");
        var dictionary = _formatter.ParseChildrenToDictionary(_collections, "CollectionConfiguration", "Name");

        Assert.Throws<InvalidConfigurationException>(() => _formatter.MatchAndAddElements([control], dictionary, "Collection", []));
    }

    /// <summary>
    /// The rows fit reading each item Value v as bit 2^v. Without BT the allowed bits are 1 and 4,
    /// so 3 becomes 1 and 6 becomes 4; with BT, 3 stays. A Default of 2 keeps no allowed bit and
    /// ends as 1.
    /// </summary>
    [Theory]
    [InlineData("", "3", "1")]
    [InlineData("BT", "3", "3")]
    [InlineData("", "6", "4")]
    [InlineData("", "2", "1")]
    public void MatchAndAddElements_CorrectsAMaskedDefaultToTheSupportedBits(string hwAttributes, string defaultValue, string expectedDefault)
    {
        var control = XElement.Parse($"""<UiControl Collection="Sources" Default="{defaultValue}" />""");
        var dictionary = _formatter.ParseChildrenToDictionary(_collections, "CollectionConfiguration", "Name");

        _formatter.MatchAndAddElements([control], dictionary, "Collection", hwAttributes.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList());

        Assert.Equal(expectedDefault, (string?)control.Attribute("Default"));
        Assert.Equal("Sources", (string?)control.Element("CollectionConfiguration")?.Attribute("Name"));
    }
}
