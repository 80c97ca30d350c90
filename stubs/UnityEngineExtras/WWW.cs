// Stand-in for Unity's UnityEngine.WWW (engine networking): a real HTTP GET in the background, to hosts mapped by the MAKE7_HOSTS setting.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, which fetches from any host, this stub reaches only hosts listed in
    /// MAKE7_HOSTS, always over plain http to the mapped address, and logs each request to the
    /// console.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly string _url;
        private volatile bool _done;
        private string _error;
        private byte[] _bytes;
        private Texture2D _texture;

        public WWW(string url)
        {
            _url = url;
            Console.Out.WriteLine("[www] GET " + url);
            string target;
            string host;
            string failure = MapUrl(url, out target, out host);
            if (failure != null)
            {
                Finish(null, failure);
                return;
            }
            Task.Run(() => Fetch(target, host));
        }

        public string url => _url;
        public bool isDone => _done;
        /// <summary>
        /// Jumps straight from 0 to 1 when the request ends in this stub, while Unity reports
        /// download progress in between.
        /// </summary>
        public float progress => _done ? 1f : 0f;
        public override bool keepWaiting => !_done;

        // Null when the request succeeded (read after isDone).
        public string error => _done ? _error : null;

        public byte[] bytes => _done && _bytes != null ? _bytes : Array.Empty<byte>();

        public string text
        {
            get
            {
                if (!_done || _bytes == null) return string.Empty;
                string s = Encoding.UTF8.GetString(_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // The downloaded image as a texture (8x8 when the data is not an image).
        public Texture2D texture
        {
            get
            {
                // This stub builds one texture and returns it on every later read, whereas Unity
                // allocates a new Texture2D on each access.
                if (_texture == null)
                {
                    _texture = new Texture2D(2, 2);
                    _texture.LoadImage(_done ? _bytes : null);
                }
                return _texture;
            }
        }

        public void Dispose() { }

        private async Task Fetch(string target, string host)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, target))
                {
                    request.Headers.Host = host;
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        string err = response.IsSuccessStatusCode
                            ? null
                            : ((int)response.StatusCode).ToString() + " " + response.ReasonPhrase;
                        Finish(body, err);
                    }
                }
            }
            catch (Exception e)
            {
                Finish(null, e.InnerException != null ? e.InnerException.Message : e.Message);
            }
        }

        private void Finish(byte[] body, string err)
        {
            _bytes = body;
            _error = err;
            _done = true;
        }

        // Rewrites the URL to plain http at the mapped address; returns an error text when the
        // URL is bad or its host is not mapped (nothing leaves this machine).
        private static string MapUrl(string url, out string target, out string host)
        {
            target = null;
            host = null;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                return "Invalid URL: " + url;
            host = uri.Authority;
            string address;
            if (!ReadHosts().TryGetValue(uri.Host, out address))
                return "Cannot resolve destination host: " + uri.Host;
            target = "http://" + address + uri.PathAndQuery;
            return null;
        }

        // MAKE7_HOSTS: host=addr:port[,host=addr:port]
        private static Dictionary<string, string> ReadHosts()
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string setting = Environment.GetEnvironmentVariable("MAKE7_HOSTS");
            if (string.IsNullOrEmpty(setting)) return map;
            foreach (string entry in setting.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
            }
            return map;
        }
    }
}
