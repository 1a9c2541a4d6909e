using System.Net;

namespace SystemInformationProvider;

/// <summary>
/// Describes an object that is used to provide various system-related information.
/// </summary>
public interface ISystemInformationProvider
{
    /// <summary>
    /// Gets the application ID.
    /// </summary>
    int ApplicationId { get; }

    /// <summary>
    /// Returns the license number without any special characters.
    /// </summary>
    string CleanLicenseNumber { get; }

    /// <summary>
    /// Returns the hardware identifier of the device this instance is running on.
    /// </summary>
    string HardwareId { get; }

    /// <summary>
    /// Returns the license hardware identifier of the device this instance is running on.
    /// </summary>
    string LicenseHardwareId { get; }

    /// <summary>
    /// The license number of the device this instance is running on.
    /// </summary>
    int LicenseNumber { get; }

    /// <summary>
    /// Gets the proxy settings of the device this instance is running on.
    /// </summary>
    IWebProxy? Proxy { get; }

    /// <summary>
    /// Returns the system id of the device this instance is running on.
    /// </summary>
    string SystemId { get; }
}
