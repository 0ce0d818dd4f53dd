// Replacement for the vendor's update server, which is not to be had here: it serves the files of a
// folder (version_for_mac.json and the download it names) over HTTP on 127.0.0.1, a missing one as 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UpdateServer
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        /// <summary>The address to point the app at (QUASANOR_UPDATE_SERVER), e.g. http://127.0.0.1:8099/.</summary>
        public string Prefix { get; }

        /// <summary>Starts serving folder on the port (0: a free one).</summary>
        public Server(string folder, int port = 0)
        {
            this.folder = folder;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Prefix);
            listener.Start();
            listener.BeginGetContext(Serve, null);
        }

        void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Serve, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
            using (HttpListenerResponse response = context.Response)
            {
                if (!File.Exists(path))
                {
                    response.StatusCode = 404;
                    return;
                }
                byte[] bytes = File.ReadAllBytes(path);
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Stop() => listener.Close();

        /// <summary>UpdateServer.exe [folder [port]]: serves until the process is stopped.</summary>
        static void Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? args[0] : "files", args.Length > 1 ? int.Parse(args[1]) : 8099);
            Console.WriteLine("Serving " + Path.GetFullPath(args.Length > 0 ? args[0] : "files") + " at " + server.Prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
