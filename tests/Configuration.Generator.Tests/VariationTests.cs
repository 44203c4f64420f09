/*
 * Tests the rules that shape configuration data. These cover spec inheritance across software
 * versions and hardware Extends links, rejecting duplicate software versions and a hardware
 * version listed in two families, and checking that a Regex validation appears only on String
 * parameters. The Software and Hardware helpers build minimal model objects from a version string
 * and spec ids.
 */
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Families;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Validation;

namespace Configuration.Generator.Tests;

/// <summary>The rules behind the existing configuration versions and the compiled document's checks.</summary>
public class VariationTests
{
    /// <summary>
    /// A null diffFor marks a software that inherits from no earlier version, as "2.0" below shows.
    /// </summary>
    private static Software Software(string version, string? diffFor, params Hardware[] hardwares) =>
        new() { Version = version, DiffFor = diffFor!, Hardwares = hardwares.ToList() };

    private static Hardware Hardware(string version, params int[] specs) =>
        new(version, "FM", specs.Select(id => new Shared.XmlModels.Spec(id)).ToList());

    [Fact]
    public void GenerateConfigurationWithInheritance_InheritsSpecsAlongDiffForAndExtends()
    {
        // A ranged hardware that Extends FMB:1. DenormalizeHardwares runs before inheritance, and
        // the assertions then find separate FMB:5 and FMB:6 entries in software 1.1.
        var extending = Hardware("FMB:[5-6]");
        extending.Extends = "FMB:1";
        List<Software> softwares =
        [
            Software("1.0", null, Hardware("FMB:1", 2), Hardware("FMB:2", 4)),
            Software("1.1", "1.0", Hardware("FMB:1", 3), extending),
            Software("2.0", null, Hardware("FMB:1")),
        ];

        var inheritor = new ConfigurationVariationInheritor(new HardwareVersionInterpreter());
        inheritor.DenormalizeHardwares(softwares);
        inheritor.GenerateConfigurationWithInheritance(softwares);

        string Specs(int software, string hardware) =>
            string.Join(",", softwares[software].Hardwares.Single(h => h.Version == hardware).Specs.Select(s => s.Id));
        // Worked case: 1.1 lists spec 3 for FMB:1 and inherits 2 from 1.0 through DiffFor, giving
        // "3,2" with its own specs first. FMB:2 is absent from 1.1 yet appears there with 4. FMB:5
        // and FMB:6 copy FMB:1's combined specs. 2.0 has no DiffFor, so it stays empty.
        Assert.Equal("3,2", Specs(1, "FMB:1"));
        Assert.Equal("4", Specs(1, "FMB:2"));
        Assert.Equal("3,2", Specs(1, "FMB:5"));
        Assert.Equal("3,2", Specs(1, "FMB:6"));
        Assert.Equal("", Specs(2, "FMB:1"));
    }

    [Fact]
    public void RemoveDuplicateSoftwares_RefusesTheSameVersionTwice()
    {
        var filter = new ConfigurationFilter(new ExtensionsService());

        Assert.Equal(2, filter.RemoveDuplicateSoftwares([Software("1.0", null), Software("1.1", null)]).Count);
        // A repeated version throws rather than having one copy dropped.
        Assert.Throws<InvalidConfigurationException>(() => filter.RemoveDuplicateSoftwares([Software("1.0", null), Software("1.0", null)]));
    }

    [Fact]
    public void ValidateFamiliesDuplicateHardwareVersions_RefusesAVersionInTwoFamilies()
    {
        var creator = new ConfigurationFamilyCreator();
        HardwareVersionType Type(string version) => new() { Version = version };

        // The same number under different prefixes is allowed. The exact same version string twice
        // throws.
        creator.ValidateFamiliesDuplicateHardwareVersions([Type("FMB:1"), Type("FMC:1")]);
        Assert.Throws<InvalidConfigurationException>(() => creator.ValidateFamiliesDuplicateHardwareVersions([Type("FMB:1"), Type("FMB:1")]));
    }

    [Theory]
    [InlineData("""<UiControl ParameterType="String" Validate="Regex:^\d+$" />""", false)]
    [InlineData("""<UiControl Validate="Regex:^\d+$" />""", false)]
    [InlineData("""<UiControl ParameterType="Uint8" Validate="Range" />""", false)]
    [InlineData("""<UiControl ParameterType="Uint8" Validate="Regex:^\d+$" />""", true)]
    public void ValidateRegexByParameterType_AllowsRegexOnlyOnStrings(string control, bool refused)
    {
        // The control is wrapped under a Configuration root so the validator can find it inside a
        // document.
        var document = new XDocument(new XElement("Configuration", XElement.Parse(control)));

        var exception = Record.Exception(() => new ConfigurationValidation().ValidateRegexByParameterType(document));

        // Only a Regex on a non-String type is refused. A missing ParameterType and a non-Regex
        // Validate both pass.
        Assert.Equal(refused, exception is InvalidConfigurationException);
    }
}
