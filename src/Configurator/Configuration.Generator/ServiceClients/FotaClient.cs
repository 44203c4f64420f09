/*
 * Calls a FOTA HTTP service to fetch a vehicle list, check the stored token, and download a CAN
 * configuration file. Failures come back as Result values rather than exceptions. Each public
 * method first reloads the base URL and token from the key service, and stops when the token is
 * empty. Typed calls then go through GetResponseObjectAsync, which sends the request via
 * GetResponseAsync and deserializes the JSON body. The URL and token are shared mutable fields, so
 * every request uses whatever the latest refresh stored.
 */
using Configuration.Generator.Fota;
using Configuration.Generator.Models.Fota;
using Configuration.Generator.Shared.Services;
using Configurator.Shared.Functional;
using FMB.Portation;
using NLog;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Configuration.Generator.ServiceClients
{
    public class FotaClient
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Case-insensitive matching lets camelCase JSON property names bind to the PascalCase
        /// model properties.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true
        };

        private readonly HttpClient _httpClient;
        private readonly IFotaKeyService _keysService;
        private readonly ApplicationInfoVault _vault;
        /// <summary>
        /// Both fields are overwritten on every refresh and read by GetResponseAsync and
        /// CreateRequestMessage, so a refresh has to precede each request.
        /// </summary>
        private string _fotaToken;
        private string _fotaUrl;

        public FotaClient(IFotaKeyService keysService, ApplicationInfoVault vault)
        {
            _httpClient = new HttpClient();
            _keysService = keysService;
            _vault = vault;
        }

        /// <summary>
        /// Reloads the key from the key service. Only the token is checked here; the URL is used as
        /// it is when the request is built.
        /// </summary>
        private Result RefreshKeyInfo()
        {
            _keysService.RefreshKey();
            _fotaUrl = _keysService.Key.Uri;
            _fotaToken = _keysService.Key.KeyString;
            if (string.IsNullOrEmpty(_fotaToken))
            {
                return Result.Fail("Fota token not found");
            }

            return Result.Ok();
        }

        public async Task<Result<VehicleList>> GetVehiclesAsync(CancellationToken ct)
        {
            var keyRefreshResult = RefreshKeyInfo();
            if (keyRefreshResult.IsFailure)
            {
                return Result.Fail<VehicleList>(keyRefreshResult.Error);
            }

            Logger.Debug("Getting vehicles from FOTA. Base URL: " + _fotaUrl);
            // The path is relative and is combined with the stored base URL in GetResponseAsync.
            var result = await GetResponseObjectAsync<VehicleList>(HttpMethod.Get, "canAdapters/vehicles", ct);
            if (result.IsFailure)
            {
                Logger.Debug("Getting vehicles from FOTA failed. Error: " + result.Error);
                return Result.Fail<VehicleList>(result.Error);
            }

            return result;
        }

        public async Task<Result> CheckToken(CancellationToken ct)
        {
            var keyRefreshResult = RefreshKeyInfo();
            if (keyRefreshResult.IsFailure)
            {
                return Result.Fail(keyRefreshResult.Error);
            }

            Logger.Debug("Getting user info from FOTA. Base URL: " + _fotaUrl);
            var result = await GetResponseAsync(HttpMethod.Get, "auth/check", ct);
            if (result.IsFailure)
            {
                Logger.Debug("Getting user info from FOTA failed. Error: " + result.Error);
                return Result.Fail(result.Error);
            }

            return Result.Ok();
        }

        public async Task<Result<string>> GetCanConfigurationAsync(int vehicleId, string deviceImei, string chipId, CancellationToken ct)
        {
            var keyRefreshResult = RefreshKeyInfo();
            if (keyRefreshResult.IsFailure)
            {
                return Result.Fail<string>(keyRefreshResult.Error);
            }

            Logger.Debug($"Getting CAN config file from FOTA. Base URL: {_fotaUrl}, vehicleId={vehicleId}, deviceImei={deviceImei}, chipId={chipId}");
            var result = await GetResponseObjectAsync<CanConfiguration>(HttpMethod.Get, $"canAdapters/configuration/{vehicleId}/{deviceImei}/{chipId}", ct);
            if (result.IsFailure)
            {
                Logger.Debug("Getting CAN config file from FOTA failed. Error: " + result.Error);
                return Result.Fail<string>(result.Error);
            }

            // Returns the file still Base64-encoded; decoding is left to the caller.
            return Result.Ok(result.Value.FileBytesBase64);
        }

        private async Task<Result<T>> GetResponseObjectAsync<T>(HttpMethod method, string path, CancellationToken ct)
        {
            var httpResponse = await GetResponseAsync(method, path, ct);
            if (httpResponse.IsFailure)
            {
                return Result.Fail<T>(httpResponse.Error);
            }

            try
            {
                var stream = await httpResponse.Value.ReadAsStreamAsync(ct);
                // A successful Result wraps whatever the deserializer returns.
                var result = await JsonSerializer.DeserializeAsync<T>(stream, JsonOptions, ct);

                return Result.Ok(result);
            }
            catch (Exception e)
            {
                // Read and parse errors become failures that carry the exception message.
                return Result.Fail<T>(e.Message);
            }
        }

        private async Task<Result<HttpContent>> GetResponseAsync(HttpMethod method, string path, CancellationToken ct)
        {
            var uriBuilder = new UriBuilder(_fotaUrl)
            {
                Path = path
            };

            var httpRequest = CreateRequestMessage(method, uriBuilder.Uri.ToString());

            try
            {
                var response = await _httpClient.SendAsync(httpRequest, ct);
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Debug($"Getting response from FOTA failed. Status code: {response.StatusCode}");
                    // On an error status, the body is read so the service's own message can be
                    // reported.
                    var body = await response.Content.ReadAsStringAsync(ct);
                    try
                    {
                        var fotaResponce = JsonSerializer.Deserialize<FotaResponce>(body, JsonOptions);
                        return Result.Fail<HttpContent>(fotaResponce.Message);
                    }
                    catch
                    {
                        // If the body is not JSON, the failure falls back to the status code
                        // followed by the raw body.
                        return Result.Fail<HttpContent>($"{response.StatusCode} {body}");
                    }
                }
                return Result.Ok(response.Content);
            }
            catch (Exception e)
            {
                // Transport errors, including cancellation through ct, are turned into failures
                // rather than thrown.
                return Result.Fail<HttpContent>(e.Message);
            }
        }

        /// <summary>
        /// Headers are set on each request rather than on the shared HttpClient, so a token changed
        /// by a refresh applies to the very next call.
        /// </summary>
        private HttpRequestMessage CreateRequestMessage(HttpMethod httpMethod, string requestUri)
        {
            var httpRequest = new HttpRequestMessage(httpMethod, requestUri)
            {
                Headers = {
                    {"Authorization", "Bearer " + _fotaToken},
                    {"ApplicationName", _vault.ApplicationName},
                    {"ApplicationVersion", _vault.ApplicationVersion},
                    {"ApplicationInstanceId", _vault.ApplicationInstanceId}
                }
            };

            return httpRequest;
        }
    }
}
