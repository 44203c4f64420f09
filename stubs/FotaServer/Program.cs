// Starts the FOTA web stand-in: dotnet run --project stubs/FotaServer -- PORT TOKEN
using FotaServer;

if (args.Length != 2 || !int.TryParse(args[0], out var port))
{
    Console.Error.WriteLine("usage: FotaServer PORT TOKEN");
    return 1;
}

var app = FotaServerApp.Create($"http://127.0.0.1:{port}", args[1], Path.Combine(AppContext.BaseDirectory, "data"));
Console.WriteLine($"FOTA web stand-in listening on http://127.0.0.1:{port}/");
await app.RunAsync();
return 0;
