// Stand-in for Unity's UnityWebRequest and WWW: real HTTP, only to hosts that GAME_HOSTS maps to this machine (engine stub; see README).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    // One GET; it completes on the frame loop, which waits for the answer at the next frame.
    internal sealed class WebCall : AsyncOperation
    {
        /// <summary>
        /// Each request gives up after ten seconds and then fails as a network error, whereas a
        /// UnityWebRequest has no timeout unless one is set.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static readonly List<WebCall> _pending = new List<WebCall>();
        private Task<(long status, string reason, byte[] body)> _task;

        internal bool _networkError;
        internal string _error;
        internal long _status;
        internal byte[] _body = new byte[0];

        internal WebCall(string url)
        {
            var target = Map(url);
            if (target == null)
            {
                _networkError = true;
                _error = "host not reachable from this machine";
                _done = true;
                return;
            }
            _task = Fetch(target);
            _pending.Add(this);
        }

        // GAME_HOSTS="host=127.0.0.1:port,...": a named host goes to that address over plain http; any other host is not contacted.
        private static Uri Map(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return null;
            }
            foreach (var entry in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split('=', 2);
                if (parts.Length == 2 && string.Equals(parts[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                {
                    var address = parts[1].Trim().Split(':');
                    return new UriBuilder(uri) { Scheme = "http", Host = address[0], Port = address.Length > 1 ? int.Parse(address[1]) : 80 }.Uri;
                }
            }
            return null;
        }

        private static async Task<(long, string, byte[])> Fetch(Uri uri)
        {
            using (var response = await Client.GetAsync(uri).ConfigureAwait(false))
            {
                return ((long)response.StatusCode, response.ReasonPhrase, await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            }
        }

        internal static void CompletePending()
        {
            foreach (var call in _pending.ToArray())
            {
                try
                {
                    (call._status, var reason, call._body) = call._task.GetAwaiter().GetResult();
                    call._error = call._status >= 400 ? $"HTTP/1.1 {call._status} {reason}" : null;
                }
                catch (Exception e)
                {
                    call._networkError = true;
                    call._error = e.GetBaseException().Message;
                }
                call._done = true;
                _pending.Remove(call);
            }
        }

        internal static void Forget() => _pending.Clear();
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string _url;
        private WebCall _call;

        private UnityWebRequest(string url)
        {
            _url = url;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation Send() => _call = new WebCall(_url);

        public bool isNetworkError => _call != null && _call._done && _call._networkError;

        public string error => _call != null && _call._done ? _call._error : null;

        public DownloadHandler downloadHandler => new DownloadHandler(_call);

        public void Dispose()
        {
            _call = null;
        }
    }

    public class DownloadHandler
    {
        private readonly WebCall _call;

        internal DownloadHandler(WebCall call)
        {
            _call = call;
        }

        public string text => _call != null && _call._done ? Encoding.UTF8.GetString(_call._body) : null;
    }
}

namespace UnityEngine
{
    public class WWW
    {
        internal readonly WebCall _call;

        public WWW(string url)
        {
            _call = new WebCall(url);
        }

        public string error => _call._done ? _call._error : null;

        public byte[] bytes => _call._done ? _call._body : new byte[0];

        public string text => Encoding.UTF8.GetString(bytes);
    }
}
