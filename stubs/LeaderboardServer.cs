// Stand-in for the leaderboard server: in memory, on localhost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class LeaderboardServer
{
    readonly HttpListener listener = new();
    readonly List<(string name, double ms)> times = new();
    public readonly string address;

    public LeaderboardServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        address = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            var context = listener.GetContext();
            var parts = context.Request.RawUrl.Split('/');
            var answer = "";
            if (context.Request.HttpMethod == "POST" && parts.Length == 4 && parts[1] == "post"
                && double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var ms))
                times.Add((Uri.UnescapeDataString(parts[2]), ms));
            else if (context.Request.HttpMethod == "GET" && context.Request.RawUrl == "/best")
                answer = JsonSerializer.Serialize(times.OrderBy(t => t.ms).Select(t => new object[] { t.name, t.ms }));
            else
                context.Response.StatusCode = 404;
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
            context.Response.Close();
        }
    }
}
