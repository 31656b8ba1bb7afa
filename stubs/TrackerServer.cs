// Plain stand-in for the tracker's web API server: an HttpListener on a free port of a loopback
// address that keeps the path and body of each POST it receives and answers 200.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>
/// Finds a free port by binding a TcpListener to port 0 and releasing it, then serves requests on a
/// background task until Dispose closes the listener.
/// </summary>
public class TrackerServer : IDisposable {
    private readonly HttpListener listener = new HttpListener();

    public string Address { get; }
    public ConcurrentQueue<KeyValuePair<string, string>> Received { get; } = new ConcurrentQueue<KeyValuePair<string, string>>();

    public TrackerServer(string loopbackAddress) {
        TcpListener probe = new TcpListener(IPAddress.Parse(loopbackAddress), 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        Address = "http://" + loopbackAddress + ":" + port;
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve() {
        while (listener.IsListening) {
            HttpListenerContext context;
            try {
                context = await listener.GetContextAsync();
            } catch (Exception) {
                return; // stopped
            }
            if (context.Request.HttpMethod == "POST") {
                using (StreamReader reader = new StreamReader(context.Request.InputStream)) {
                    Received.Enqueue(new KeyValuePair<string, string>(context.Request.Url.AbsolutePath, reader.ReadToEnd()));
                }
            }
            context.Response.StatusCode = 200;
            context.Response.Close();
        }
    }

    public void Dispose() {
        listener.Close();
    }
}
