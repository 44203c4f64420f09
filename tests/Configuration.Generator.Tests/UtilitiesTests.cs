/*
 * Covers small helpers with concrete inputs and outputs: WikiUrlAdapter rewriting a wiki link for
 * another device, padding a Version, chunking a sequence, the FwHwFeatures bit set and an IoItem
 * comparer keyed on IoId.
 */
using Configuration.Generator.Extensions;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Shared.XmlModels.Comparers;
using Configuration.Generator.Utilities;

namespace Configuration.Generator.Tests;

public class UtilitiesTests
{
    [Theory]
    [InlineData("https://wiki.example.com/FMB120_Features", "https://wiki.example.com/FMB920", "https://wiki.example.com/FMB920_Features")]
    [InlineData("{CurrentDeviceUrl}/IO", "https://wiki.example.com/FMB920", "https://wiki.example.com/FMB920/IO")]
    public void WikiUrlAdapter_AdaptsUrlsToTheDevice(string wikiUrl, string deviceUrl, string expected)
    {
        // The first case replaces the device name in the last segment and keeps the _Features
        // suffix. The second case substitutes the device URL for the {CurrentDeviceUrl}
        // placeholder.
        Assert.Equal(expected, WikiUrlAdapter.Change(wikiUrl, deviceUrl));
    }

    [Fact]
    public void ZeroOutUndefinedNumbers_MakesShortVersionsComparable()
    {
        // new Version(1, 2) leaves build and revision at -1, which sorts below 0. Padding them to
        // 0 makes 1.2 compare as 1.2.0.0.
        Assert.Equal(new Version(1, 2, 0, 0), new Version(1, 2).ZeroOutUndefinedNumbers());
        Assert.True(new Version(1, 2).ZeroOutUndefinedNumbers() < new Version(1, 2, 0, 1));
    }

    [Fact]
    public void Split_KeepsTheShorterLastChunk()
    {
        Assert.Equal([[1, 2, 3], [4, 5, 6], [7]], Enumerable.Range(1, 7).Split(3));
    }

    [Fact]
    public void FwHwFeatures_TracksEnabledFeatureIds()
    {
        var features = new FwHwFeatures();
        // 0b1010 sets bits 1 and 3. Enabling 63 and then clearing 3 leaves features 1 and 63.
        // EnableAll then reports 64 ids.
        features.Set(0b1010);
        features.Enable(63);
        features.Set(3, false);

        Assert.Equal([1, 63], features.GetFeatures());
        Assert.True(features.HasFeature(63));
        features.EnableAll();
        Assert.Equal(64, features.GetFeatures().Count());
        features.Clear();
        Assert.True(features.IsEmpty);
    }

    [Fact]
    public void IoItemComparerById_ComparesByIoIdOnly()
    {
        var comparer = new IoItemComparerById();

        Assert.True(comparer.Equals(new IoItem { IoId = 1, Name = "A" }, new IoItem { IoId = 1, Name = "B" }));
        // A null second item compares as unequal rather than throwing.
        Assert.False(comparer.Equals(new IoItem { IoId = 1 }, null));
        Assert.Single(new[] { new IoItem { IoId = 1 }, new IoItem { IoId = 1 } }.Distinct(comparer));
    }
}
