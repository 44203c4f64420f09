/*
 * Checks that HardwareVersionInterpreter splits a space-separated pattern into one entry per
 * version and expands a bracketed range such as [1-3] into 1, 2 and 3. A prefix without a number
 * or a descending range throws InvalidConfigurationException.
 */
using Configuration.Generator.Exceptions;
using Configuration.Generator.Interpreters;

namespace Configuration.Generator.Tests;

public class HardwareVersionInterpreterTests
{
    [Fact]
    public void ParseHardwareVersions_ExpandsRangesAndKeepsSingles()
    {
        var versions = new HardwareVersionInterpreter().ParseHardwareVersions("FMB:[1-3] FMC:7");

        Assert.Equal(["FMB:1", "FMB:2", "FMB:3", "FMC:7"], versions);
    }

    [Theory]
    [InlineData("FMB")]
    [InlineData("FMB:[3-1]")]
    public void ParseHardwareVersions_RefusesInvalidPatterns(string pattern)
    {
        Assert.Throws<InvalidConfigurationException>(() => new HardwareVersionInterpreter().ParseHardwareVersions(pattern));
    }
}
