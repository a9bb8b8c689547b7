// Stand-in for the water-softener valve, which answers at http://192.168.0.1 on its own Wi-Fi.
// An HttpListener on a free loopback port; the app reaches it through HttpClient.DefaultProxy,
// so its requests arrive in proxy form and a wildcard-host prefix takes them. It serves the
// network list file it is given, read afresh at each scan, answers connect and config requests
// with what it got, and keeps and prints every request it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandInValve
{
    public sealed class Valve : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> requests = new List<string>();
        readonly ManualResetEventSlim phoneJoined = new ManualResetEventSlim();

        public Valve(string networkListFile)
        {
            NetworkListFile = networkListFile;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = new Uri($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add($"http://+:{port}/");
            listener.Start();
            Task.Run(Listen);
        }

        /// <summary>The network list it serves, read afresh at each scan.</summary>
        public string NetworkListFile { get; }

        /// <summary>The address to give HttpClient.DefaultProxy.</summary>
        public Uri Address { get; }

        /// <summary>Each request answered: method, path with query, body.</summary>
        public List<string> Requests
        {
            get { lock (requests) return new List<string>(requests); }
        }

        /// <summary>
        /// Until this is called, requests go unanswered past the app's 2-second timeout, as from
        /// a phone that has not joined the valve's Wi-Fi.
        /// </summary>
        public void PhoneJoined() => phoneJoined.Set();

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            if (!phoneJoined.Wait(TimeSpan.FromSeconds(3)))
            {
                context.Response.Abort();
                return;
            }

            var request = context.Request;
            var path = request.Url.AbsolutePath;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var line = $"{request.HttpMethod} {request.Url.PathAndQuery} {body}".TrimEnd();
            lock (requests) requests.Add(line);
            Console.WriteLine("[valve] " + line);

            var firmware = Path.GetExtension(NetworkListFile);
            string reply = null;
            if (path == "/rpc/wifi.scan" && firmware == ".json" || path == "/scan_results.txt" && firmware == ".txt")
                reply = File.ReadAllText(NetworkListFile);
            else if (path == "/connect")
                reply = request.Url.Query.TrimStart('?');
            else if (request.HttpMethod == "POST" && (path == "/rpc/Config.Set" || path == "/rpc/Config.Save"))
                reply = body;

            context.Response.StatusCode = reply == null ? 404 : 200;
            var bytes = Encoding.UTF8.GetBytes(reply ?? string.Empty);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
