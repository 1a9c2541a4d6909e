// Stand-in for the Diagnosis Platform API client package: only the members that the service calls.
using Microsoft.Extensions.Logging;
using System.Net;

namespace DiagnosisPlatformApiClient;

/// <summary>Client of the Diagnosis Platform API.</summary>
public class DpApiClient
{
    private readonly HttpClient _httpClient;
    private readonly ILogger _logger;

    /// <summary>Creates a client; with bypassProxy its own requests use no proxy.</summary>
    public DpApiClient(string baseUrl, ILoggerFactory loggerFactory, string apiKey, bool bypassProxy)
    {
        _httpClient = new HttpClient(new HttpClientHandler { UseProxy = !bypassProxy }) { BaseAddress = new Uri(baseUrl) };
        _httpClient.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
        _logger = loggerFactory.CreateLogger<DpApiClient>();
    }

    /// <summary>Gets the application ID.</summary>
    public async Task<int> GetApplicationId() => int.Parse(await Get("applicationId"));

    /// <summary>Gets the license number.</summary>
    public async Task<int> GetLicenseNumber() => int.Parse(await Get("licenseNumber"));

    /// <summary>Gets the license number without special characters.</summary>
    public Task<string> GetCleanLicenseNumber() => Get("cleanLicenseNumber");

    /// <summary>Gets the hardware ID.</summary>
    public Task<string> GetHardwareId() => Get("hardwareId");

    /// <summary>Gets the license hardware ID.</summary>
    public Task<string> GetLicenseHardwareId() => Get("licenseHardwareId");

    /// <summary>Gets the system ID.</summary>
    public Task<string> GetSystemId() => Get("systemId");

    /// <summary>Gets the proxy for url, or the device's proxy; null where there is none.</summary>
    public async Task<IWebProxy?> GetProxy(string? url = null, CancellationToken cancellationToken = default)
    {
        var address = await Get(url == null ? "proxy" : "proxy?url=" + Uri.EscapeDataString(url), cancellationToken);
        return address.Length == 0 ? null : new WebProxy(address);
    }

    private async Task<string> Get(string name, CancellationToken cancellationToken = default)
    {
        _logger.LogDebug("GET {Name}", name);
        var response = await _httpClient.GetAsync(name, cancellationToken);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync(cancellationToken);
    }
}
