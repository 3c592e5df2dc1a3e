// Stand-in for the game's GM switch server (SDKManager.GmPath): answers every GET on
// 127.0.0.1 with the switch JSON read from a local file, or 404 while that file is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UnityStandIn
{
    public class GmSwitchServer
    {
        private HttpListener _listener;

        /// <summary>
        /// The path and query of every request, in arrival order.
        /// </summary>
        public List<string> requests = new List<string>();

        /// <summary>
        /// Serves jsonFile on an ephemeral port and returns the base URL ("http://127.0.0.1:port/").
        /// </summary>
        public string Start(string jsonFile)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string url = "http://127.0.0.1:" + port + "/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(url);
            _listener.Start();
            Serve(_listener, jsonFile, requests);
            return url;
        }

        public void Stop()
        {
            _listener.Close();
        }

        private static async void Serve(HttpListener listener, string jsonFile, List<string> requests)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                lock (requests)
                    requests.Add(ctx.Request.RawUrl);
                Console.WriteLine("[gm] " + ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + (File.Exists(jsonFile) ? "" : " -> 404, no " + jsonFile));
                if (!File.Exists(jsonFile))
                {
                    // A failing server: no switch file to serve.
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    continue;
                }
                byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(jsonFile));
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }
    }
}
