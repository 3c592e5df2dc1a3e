// Stand-in for the game's TCP server (the one TCPClict connects to): a plain echo on 127.0.0.1 that sends every
// byte it reads straight back to the client that sent it.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace UnityStandIn
{
    public class EchoServer
    {
        private TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        /// <summary>
        /// Listens on an ephemeral port of 127.0.0.1 and returns it.
        /// </summary>
        public int Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Accept(_listener);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Stops listening and closes every client connection.
        /// </summary>
        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient client in _clients) client.Close();
                _clients.Clear();
            }
        }

        private async void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (System.Exception)
                {
                    return; // stopped
                }
                lock (_clients) _clients.Add(client);
                Echo(client);
            }
        }

        private static async void Echo(TcpClient client)
        {
            byte[] buffer = new byte[65536];
            try
            {
                NetworkStream stream = client.GetStream();
                int n;
                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    await stream.WriteAsync(buffer, 0, n);
            }
            catch (System.Exception)
            {
                // the client or Stop closed the connection
            }
            client.Close();
        }
    }
}
