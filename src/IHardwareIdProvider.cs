namespace SystemInformationProvider;

/// <summary>
/// Gets the hardware identifier of the device this method is invoked from.
/// </summary>
public interface IHardwareIdProvider
{
    /// <summary>
    /// Returns the hardware identifier of the device this instance is running on.
    /// </summary>
    string HardwareId { get; }
}
