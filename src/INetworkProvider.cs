using System.Net;

namespace SystemInformationProvider;

/// <summary>
/// Describes an object that is used to retrieve the network settings of a device.
/// </summary>
public interface INetworkProvider
{
    /// <summary>
    /// Gets the proxy settings of the device.
    /// </summary>
    IWebProxy Proxy { get; }
}
