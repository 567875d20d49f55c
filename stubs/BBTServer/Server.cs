// Stand-in for the lesson/resource server: hosts the service (WCF basicHttp on 127.0.0.1:port) and the files (HTTP on 127.0.0.1:port+1).
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Threading;
using FenmeNo.BBT.API.Contract;

namespace BBTServer
{
    public sealed class Server : IDisposable
    {
        public const int DefaultPort = 8731;

        private ServiceHost host;
        private HttpListener files;
        private string dataDir;

        public string ServiceUrl { get; private set; }
        public string FilesUrl { get; private set; }

        public static Server Start(int port, string dataDir)
        {
            Server server = new Server();
            server.dataDir = Path.GetFullPath(dataDir);
            server.ServiceUrl = "http://127.0.0.1:" + port + "/BBTService";
            server.FilesUrl = "http://127.0.0.1:" + (port + 1) + "/";

            server.files = new HttpListener();
            server.files.Prefixes.Add(server.FilesUrl);
            server.files.Start();
            new Thread(server.serveFiles) { IsBackground = true }.Start();

            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = 65535000;
            binding.HostNameComparisonMode = HostNameComparisonMode.Exact;
            binding.ReaderQuotas.MaxArrayLength = 65535000;
            binding.ReaderQuotas.MaxStringContentLength = 65535000;
            server.host = new ServiceHost(new APIService(server.dataDir, server.FilesUrl), new Uri(server.ServiceUrl));
            server.host.AddServiceEndpoint(typeof(IAPIService), binding, "");
            server.host.Open();
            return server;
        }

        // GET <FilesUrl>files/... or uploads/...: the resource files and uploads below the data folder.
        private void serveFiles()
        {
            while (files.IsListening)
            {
                HttpListenerContext context;
                try { context = files.GetContext(); }
                catch { return; }
                try
                {
                    string path = Path.GetFullPath(Path.Combine(dataDir, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'))));
                    if ((path.StartsWith(Path.Combine(dataDir, "files") + Path.DirectorySeparatorChar) || path.StartsWith(Path.Combine(dataDir, "uploads") + Path.DirectorySeparatorChar)) && File.Exists(path))
                    {
                        byte[] bytes = File.ReadAllBytes(path);
                        context.Response.ContentLength64 = bytes.Length;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else
                        context.Response.StatusCode = 404;
                }
                catch
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            if (host != null)
                host.Close();
            if (files != null)
                files.Close();
        }
    }
}
