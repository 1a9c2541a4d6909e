// Arguments: BASE_URL API_KEY [URL...]
using Microsoft.Extensions.Logging.Abstractions;
using System.Net;
using SystemInformationProvider;

// args[0] is the API base URL and args[1] the API key. Fewer than two arguments throw before
// anything is printed.
var service = new SystemInformationProviderService(args[0], NullLoggerFactory.Instance, args[1]);
IHardwareIdProvider hardwareIdProvider = service;
INetworkProvider networkProvider = service;
Console.WriteLine($"ApplicationId: {service.ApplicationId}");
Console.WriteLine($"LicenseNumber: {service.LicenseNumber}");
Console.WriteLine($"CleanLicenseNumber: {service.CleanLicenseNumber}");
Console.WriteLine($"HardwareId: {hardwareIdProvider.HardwareId}");
Console.WriteLine($"LicenseHardwareId: {service.LicenseHardwareId}");
Console.WriteLine($"SystemId: {service.SystemId}");
// The as-cast gives null when there is no proxy or it is not a WebProxy, so an empty address is
// printed.
Console.WriteLine($"Proxy: {(networkProvider.Proxy as WebProxy)?.Address}");
// Any further arguments are URLs. Each prints its own proxy address, or "none" when GetProxy
// returns null.
foreach (var url in args.Skip(2))
    Console.WriteLine($"Proxy for {url}: {(service.GetProxy(url) as WebProxy)?.Address?.ToString() ?? "none"}");
