/*
 * Serves fixed response bodies over HTTP on the loopback address, so tests can answer for named
 * hosts without a network. The constructor picks a free port, starts the listener and a background
 * loop, then publishes a GAME_HOSTS mapping from each given host name to that port. Dispose clears
 * the mapping and stops the listener, which ends the loop. Bodies may be filled at any time after
 * construction, because each request looks up its path when it arrives.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Game.Tests
{
    // What a server would serve, on 127.0.0.1; GAME_HOSTS points the hosts the game names at it.
    public sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Keys are request paths in the form Url.AbsolutePath gives them, starting with a slash. A
        /// path with no entry gets a 404 and an empty body.
        /// </summary>
        public readonly ConcurrentDictionary<string, string> Bodies = new ConcurrentDictionary<string, string>();
        public int Requests;
        public readonly int Port;

        public LocalServer(params string[] hosts)
        {
            // Binding port 0 lets the OS choose a free port. The probe is stopped so that the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            Task.Run(Serve);
            Environment.SetEnvironmentVariable("GAME_HOSTS", string.Join(",", Array.ConvertAll(hosts, h => h + "=127.0.0.1:" + Port)));
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Stopping the listener makes the pending wait throw, which is how the loop exits
                // after Dispose.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                // Counted before the lookup, so requests that get a 404 are included.
                System.Threading.Interlocked.Increment(ref Requests);
                string body;
                var found = Bodies.TryGetValue(context.Request.Url.AbsolutePath, out body);
                context.Response.StatusCode = found ? 200 : 404;
                var bytes = Encoding.UTF8.GetBytes(body ?? "");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_HOSTS", null);
            _listener.Stop();
        }
    }
}
