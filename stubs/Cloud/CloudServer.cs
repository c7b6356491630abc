// The cloud server stand-in: a small HTTP server on 127.0.0.1 that answers the app's cloud client
// (006 M2CloudClient) in the forms that client builds and parses. Started in-process by the host and the tests;
// the app reads its address from the GARTATEC_CLOUD_URL setting.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Cloud
{
    public static class CloudServer
    {
        /// <summary>The environment variable the app reads its server address from.</summary>
        public const string UrlSetting = "GARTATEC_CLOUD_URL";

        static readonly object _lock = new object();
        static readonly CloudApi _api = new CloudApi();
        static HttpListener _listener;
        static string _address;

        /// <summary>
        /// Starts the server (once a process) on a free port of 127.0.0.1 and returns its base address,
        /// "http://127.0.0.1:PORT/".
        /// </summary>
        public static string Start()
        {
            lock (_lock)
            {
                if (_address != null)
                    return _address;
                for (int attempt = 0; ; attempt++)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();

                    string address = "http://127.0.0.1:" + port + "/";
                    var listener = new HttpListener();
                    listener.Prefixes.Add(address);
                    try
                    {
                        listener.Start();
                    }
                    catch (HttpListenerException) when (attempt < 5)
                    {
                        // Another process took the port between the probe and the start.
                        continue;
                    }
                    _listener = listener;
                    _address = address;
                    Task.Run(Serve);
                    return address;
                }
            }
        }

        static async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context = await _listener.GetContextAsync();
                _ = Task.Run(() => _api.Answer(context));
            }
        }
    }
}
