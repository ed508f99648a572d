// Stand-in for UnityEngine's WWW (engine not available here): http:// only to a host that GAME_HOSTS maps to this machine, fetched when made; a file:// URL or a plain path is read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        // "host=127.0.0.1:port,host2=..."; an http host not named here is never contacted
        public static string strHosts = Environment.GetEnvironmentVariable("GAME_HOSTS");
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        // fetched when made
        public bool isDone { get { return true; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart((char)0xFEFF); } }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://")) Fetch(new Uri(url));
            else
            {
                string path = url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? null : url;
                if (path == null) error = "no network";
                else if (!File.Exists(path)) error = "file not found: " + path;
                else bytes = File.ReadAllBytes(path);
            }
            if (error != null) Debug.LogWarning("WWW " + url + ": " + error);
        }

        void Fetch(Uri uri)
        {
            string strTo = null;
            foreach (string pair in (strHosts ?? "").Split(','))
            {
                string[] arr = pair.Split('=');
                if (arr.Length == 2 && arr[0].Trim() == uri.Host) strTo = arr[1].Trim();
            }
            if (strTo == null) { error = "host not mapped by GAME_HOSTS: " + uri.Host; return; }
            try
            {
                using (HttpResponseMessage res = client.GetAsync("http://" + strTo + uri.PathAndQuery).GetAwaiter().GetResult())
                {
                    if (res.IsSuccessStatusCode) bytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
