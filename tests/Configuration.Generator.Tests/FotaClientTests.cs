/*
 * Runs FotaClient against an in-process FOTA server from FotaServerApp.Create, which accepts the
 * token "right-token" and serves files from the data folder next to the test binaries. xUnit
 * builds a new instance for each test, so each test gets its own server: it is created in the
 * field initializer, started in InitializeAsync and stopped in DisposeAsync. ClientWithKey
 * registers the server's bound URL with a chosen token, or registers nothing for null. The tests
 * then check the success flag or error text from CheckToken, GetVehiclesAsync and
 * GetCanConfigurationAsync.
 */
using Configuration.Generator.Fota;
using Configuration.Generator.ServiceClients;
using Configuration.Generator.Shared.Services;
using FMB.Portation;
using FotaServer;
using Microsoft.AspNetCore.Builder;

namespace Configuration.Generator.Tests;

/// <summary>FotaClient against the FOTA web stand-in, started on a free loopback port.</summary>
[Collection("Registry")]
public class FotaClientTests : IAsyncLifetime
{
    /// <summary>
    /// Port 0 lets the operating system pick a free port, and the URL actually bound is read back
    /// later through _server.Urls.
    /// </summary>
    private readonly WebApplication _server =
        FotaServerApp.Create("http://127.0.0.1:0", "right-token", Path.Combine(AppContext.BaseDirectory, "data"));

    /// <summary>
    /// Resets the registry root to a new temp folder so a key stored by an earlier test cannot
    /// reach this one.
    /// </summary>
    public FotaClientTests() => TestRegistry.UseFreshRoot();

    public Task InitializeAsync() => _server.StartAsync();

    public Task DisposeAsync() => _server.StopAsync();

    private FotaClient ClientWithKey(string? token)
    {
        var keyService = new FotaKeyService();
        if (token != null)
        {
            // _server.Urls holds the real port only after StartAsync, which is why clients are
            // built inside the tests rather than in the constructor.
            keyService.RegisterKey(new FotaKey(_server.Urls.Single(), token));
        }

        return new FotaClient(keyService, new ApplicationInfoVault("Tests", "1.0", "instance"));
    }

    [Fact]
    public async Task Calls_WithoutStoredKey_FailBeforeAnyRequest()
    {
        var result = await ClientWithKey(null).CheckToken(CancellationToken.None);

        Assert.Equal("Fota token not found", result.Error);
    }

    [Fact]
    public async Task Calls_WithWrongToken_FailWithTheServersMessage()
    {
        var client = ClientWithKey("wrong-token");

        Assert.Equal("Invalid or missing token.", (await client.CheckToken(CancellationToken.None)).Error);
        Assert.Equal("Invalid or missing token.", (await client.GetVehiclesAsync(CancellationToken.None)).Error);
    }

    [Fact]
    public async Task Calls_WithRightToken_GiveVehiclesAndCanConfiguration()
    {
        var client = ClientWithKey("right-token");

        Assert.True((await client.CheckToken(CancellationToken.None)).IsSuccess);
        var vehicles = (await client.GetVehiclesAsync(CancellationToken.None)).Value.Vehicles;
        Assert.Equal(["FH (2013 - 2020)", "R (2016 - )"], vehicles.Select(v => v.VehicleCaption));

        var configuration = await client.GetCanConfigurationAsync(1, "356307042441013", "CHIP1", CancellationToken.None);
        // The configuration arrives base64-encoded, so it is decoded and compared byte for byte
        // with data/can/1.can, the file expected for vehicle 1.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "can", "1.can")), Convert.FromBase64String(configuration.Value));
        var missing = await client.GetCanConfigurationAsync(9, "356307042441013", "CHIP1", CancellationToken.None);
        // An unknown vehicle id comes back as an error result carrying the server's message, not
        // as an exception.
        Assert.Equal("No CAN configuration for vehicle 9.", missing.Error);
    }
}
