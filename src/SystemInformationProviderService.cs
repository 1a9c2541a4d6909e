using DiagnosisPlatformApiClient;
using Microsoft.Extensions.Logging;
using System.Net;

namespace SystemInformationProvider;

/// <summary>
/// Service to provide various system-related information.
/// </summary>
public class SystemInformationProviderService : ISystemInformationProvider, IHardwareIdProvider, INetworkProvider
{
    /// <summary>
    /// Created and owned by this instance, and used for both the startup values and later
    /// per-address proxy lookups.
    /// </summary>
    private readonly DpApiClient _dpApiClient;

    /// <summary>
    /// Initializes a new instance of the SystemInformationProviderService class.
    /// </summary>
    /// <param name="baseUrl">The base URL for the API.</param>
    /// <param name="loggerFactory">The logger factory to use.</param>
    /// <param name="apiKey">The API key for authentication.</param>
    public SystemInformationProviderService(string baseUrl, ILoggerFactory loggerFactory, string apiKey)
    {
        _dpApiClient = new DpApiClient(baseUrl, loggerFactory, apiKey, true);

        // Each value is fetched once here, blocking on the task's result, so the constructor does
        // not return until all seven calls finish and the properties never change afterwards. A
        // failed call surfaces as an AggregateException from the constructor.
        ApplicationId = Task.Run(async () => await _dpApiClient.GetApplicationId()).Result;
        CleanLicenseNumber = Task.Run(async () => await _dpApiClient.GetCleanLicenseNumber()).Result;
        HardwareId = Task.Run(async () => await _dpApiClient.GetHardwareId()).Result;
        LicenseHardwareId = Task.Run(async () => await _dpApiClient.GetLicenseHardwareId()).Result;
        LicenseNumber = Task.Run(async () => await _dpApiClient.GetLicenseNumber()).Result;
        // This is the proxy fetched without an address, stored once at startup.
        Proxy = Task.Run(async () => await _dpApiClient.GetProxy()).Result;
        SystemId = Task.Run(async () => await _dpApiClient.GetSystemId()).Result;
    }

    /// <summary>
    /// Gets the application ID.
    /// </summary>
    public int ApplicationId { get; }

    /// <summary>
    /// Gets the clean license number.
    /// </summary>
    public string CleanLicenseNumber { get; }

    /// <summary>
    /// Gets the hardware ID.
    /// </summary>
    public string HardwareId { get; }

    /// <summary>
    /// Gets the license hardware ID.
    /// </summary>
    public string LicenseHardwareId { get; }

    /// <summary>
    /// Gets the license number.
    /// </summary>
    public int LicenseNumber { get; }

    /// <summary>
    /// Gets the proxy settings for the system.
    /// </summary>
    public IWebProxy? Proxy { get; }

    /// <summary>
    /// Gets the system ID.
    /// </summary>
    public string SystemId { get; }

    /// <summary>
    /// Gets the proxy for a specified URL.
    /// </summary>
    /// <param name="url">The URL to get the proxy for.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The proxy for the specified URL.</returns>
    public IWebProxy? GetProxy(string url, CancellationToken cancellationToken = default)
    {
        // Unlike Proxy, this asks the client on every call and blocks until it answers. The token
        // goes both to Task.Run and to the client call, so cancellation comes back as an
        // AggregateException from Result.
        return Task.Run(async () => await _dpApiClient.GetProxy(url, cancellationToken), cancellationToken).Result;
    }
}
