using Microsoft.Extensions.Logging.Abstractions;
using System.Net;
using Xunit;

namespace SystemInformationProvider.Tests;

/// <summary>The service against the stand-in API server.</summary>
public sealed class SystemInformationProviderServiceTests : IDisposable
{
    private const string BaseUrl = "http://127.0.0.1:5081/";
    /// <summary>
    /// This field is declared before _service, so the listener is running when the service is
    /// built. The path is resolved from the working directory.
    /// </summary>
    private readonly HttpListener _server = DpApiServer.Program.Start(BaseUrl, "../../../../../stubs/DpApiServer/device.json", "key");
    private readonly SystemInformationProviderService _service = new(BaseUrl, NullLoggerFactory.Instance, "key");

    /// <summary>Stops the server.</summary>
    public void Dispose() => _server.Close();

    [Fact]
    public void FetchesStartupValues()
    {
        Assert.Equal(42, _service.ApplicationId);
        Assert.Equal(100234, _service.LicenseNumber);
        Assert.Equal("100234", _service.CleanLicenseNumber);
        Assert.Equal("HW-7F3A-91C2", ((IHardwareIdProvider)_service).HardwareId);
        Assert.Equal("LHW-55D0-0E17", _service.LicenseHardwareId);
        Assert.Equal("SYS-0815", _service.SystemId);
        Assert.Equal(new Uri("http://proxy.local:3128/"), ((WebProxy)((INetworkProvider)_service).Proxy).Address);
    }

    [Fact]
    public void GetsProxyPerAddress()
    {
        Assert.Equal(new Uri("http://proxy.local:3128/"), ((WebProxy)_service.GetProxy("https://example.com/")!).Address);
        // An empty server answer is expected to come back as null. The server sends one when the
        // URL matches its bypass list.
        Assert.Null(_service.GetProxy("http://wiki.intranet.local/"));
    }

    [Fact]
    public void FailsOnWrongKeyAndCancelledToken()
    {
        // With a wrong key the server answers 401. The constructor itself is expected to throw,
        // wrapped in an AggregateException.
        Assert.Throws<AggregateException>(() => new SystemInformationProviderService(BaseUrl, NullLoggerFactory.Instance, "wrong"));
        Assert.Throws<AggregateException>(() => _service.GetProxy("https://example.com/", new CancellationToken(true)));
    }
}
