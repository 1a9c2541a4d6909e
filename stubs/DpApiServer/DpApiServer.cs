// Stand-in for the Diagnosis Platform API server: answers a device's values from a JSON file.
using System.Net;
using System.Text;
using System.Text.Json;

namespace DpApiServer;

/// <summary>Serves a device's values over HTTP.</summary>
public static class Program
{
    /// <summary>Serves PREFIX VALUES_FILE API_KEY until stopped.</summary>
    public static void Main(string[] args)
    {
        Start(args[0], args[1], args[2]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Answers on prefix in the background.</summary>
    public static HttpListener Start(string prefix, string valuesFile, string apiKey)
    {
        var values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(valuesFile))!;
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var name = context.Request.Url!.AbsolutePath.Trim('/');
                var url = context.Request.QueryString["url"];
                string? body = "";
                if (context.Request.Headers["X-Api-Key"] != apiKey)
                    context.Response.StatusCode = 401;
                else if (name == "proxy" && url != null)
                    body = new WebProxy(values["proxy"], false, values["proxyBypass"].Split(';')).IsBypassed(new Uri(url)) ? "" : values["proxy"];
                else if (!values.TryGetValue(name, out body))
                    context.Response.StatusCode = 404;
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(body ?? ""));
                context.Response.Close();
            }
        });
        return listener;
    }
}
