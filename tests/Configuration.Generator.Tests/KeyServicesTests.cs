/*
 * Exercises ExtensionsService and FotaKeyService against a registry root that the constructor
 * resets before each test. Several tests create a second service instance and read back what the
 * first one stored, so they check persistence through the registry rather than in-memory state.
 */
using Configuration.Generator.Fota;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Spec;

namespace Configuration.Generator.Tests;

[Collection("Registry")]
public class KeyServicesTests
{
    public KeyServicesTests() => TestRegistry.UseFreshRoot();

    [Fact]
    public void ExtensionKeys_WithoutAValidKeyNothingIsUnlocked()
    {
        var service = new ExtensionsService();
        var madeUp = Key.Create(Convert.ToBase64String(new byte[48]));

        // A key built from arbitrary bytes is invalid and refused outright. A hand-built Key is
        // accepted by RegisterKey but dropped by RefreshKeys, which leaves no keys and no usable
        // spec.
        Assert.False(madeUp.IsValid);
        Assert.False(service.RegisterKey(madeUp));
        Assert.True(service.RegisterKey(new Key("Zm9yZ2Vk", "Forged", 2, "forged")));
        service.RefreshKeys();
        Assert.Empty(service.Keys);
        Assert.Null(service.CanUse(2));
    }

    [Fact]
    public void ExtensionKeys_AllowedKeyUnlocksItsSpecUntilCleared()
    {
        var service = new ExtensionsService();

        Assert.Null(service.CanUse(2));
        // SetAllowedKey unlocks spec 2 without any registered key, and CanUse returns an object
        // with that SpecId until ClearAllowedKey runs.
        service.SetAllowedKey(2);
        Assert.Equal(2, service.CanUse(2)!.SpecId);
        service.ClearAllowedKey();
        Assert.Null(service.CanUse(2));
    }

    [Fact]
    public void ExtensionKeys_RegisteredUserIdIsKept()
    {
        Assert.True(new ExtensionsService().GetUserId().IsFailure);

        var registered = new ExtensionsService().RegisterUser();

        // RegisterUser's id is read back through a separate instance, so it must have been
        // persisted.
        Assert.Equal(registered.Value, new ExtensionsService().GetUserId().Value);
    }

    [Fact]
    public void FotaKey_IsStoredThenRemoved()
    {
        new FotaKeyService().RegisterKey(new FotaKey("http://127.0.0.1:5000/", "token"));

        var stored = new FotaKeyService();
        Assert.Equal(("http://127.0.0.1:5000/", "token"), (stored.Key.Uri, stored.Key.KeyString));

        stored.RemoveKey("http://127.0.0.1:5000/");
        // After RemoveKey, a fresh service still returns a Key object, but its KeyString is null.
        Assert.Null(new FotaKeyService().Key.KeyString);
    }
}
