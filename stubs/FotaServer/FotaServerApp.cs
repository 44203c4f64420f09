// Stand-in for the FOTA web service (a device-management server, not rebuilt here): the three calls that
// FotaClient makes, answered from the files in a data folder, for one Bearer token, on a loopback address.
namespace FotaServer;

public static class FotaServerApp
{
    public static WebApplication Create(string url, string token, string dataFolder)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        var app = builder.Build();

        app.Use(async (context, next) =>
        {
            if (context.Request.Headers.Authorization != "Bearer " + token)
            {
                await Refusal(StatusCodes.Status401Unauthorized, "Invalid or missing token.").ExecuteAsync(context);
                return;
            }

            await next(context);
        });

        app.MapGet("/auth/check", () => Results.Json(new { logged_in = true }));

        app.MapGet("/canAdapters/vehicles", () =>
            Results.Text(File.ReadAllText(Path.Combine(dataFolder, "vehicles.json")), "application/json"));

        app.MapGet("/canAdapters/configuration/{vehicleId:int}/{imei}/{chipId}", (int vehicleId, string imei, string chipId) =>
        {
            var file = Path.Combine(dataFolder, "can", $"{vehicleId}.can");
            return File.Exists(file)
                ? Results.Json(new { fileBytesBase64 = Convert.ToBase64String(File.ReadAllBytes(file)) })
                : Refusal(StatusCodes.Status404NotFound, $"No CAN configuration for vehicle {vehicleId}.");
        });

        return app;
    }

    private static IResult Refusal(int statusCode, string message) => Results.Json(new { message }, statusCode: statusCode);
}
