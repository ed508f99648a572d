// Stand-in for the game's config server (the host that wwwMgr names): serves a folder's files over HTTP on 127.0.0.1, 404 for a missing file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public class ConfigServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string strRoot;
    public readonly int iPort;

    public ConfigServer(string root)
    {
        strRoot = Path.GetFullPath(root) + Path.DirectorySeparatorChar;
        // a free port
        TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        iPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; } // closed
            string path = Path.GetFullPath(Path.Combine(strRoot, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
            if (path.StartsWith(strRoot) && File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
            }
            else ctx.Response.StatusCode = 404;
            ctx.Response.Close();
        }
    }

    public void Dispose() { listener.Close(); }
}
