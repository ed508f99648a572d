// Stand-in for UnityEngine's WWW (engine not available here): no network; a file:// URL or a plain path is read from disk.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        public readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart((char)0xFEFF); } }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url.Contains("://") ? null : url;
            if (path == null) error = "no network";
            else if (!File.Exists(path)) error = "file not found: " + path;
            else bytes = File.ReadAllBytes(path);
            if (error != null) Debug.LogWarning("WWW " + url + ": " + error);
        }
    }
}
