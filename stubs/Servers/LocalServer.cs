// Base of the replacements for the game's servers: an HTTP listener on 127.0.0.1 at a free port (or a given one), answering each request with a text.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Servers
{
    public abstract class LocalServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();

        /// <summary>The port it listens on; map the code's host to "127.0.0.1:" + Port.</summary>
        public int Port { get; private set; }

        protected LocalServer(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_Listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The text for one request, or null for "404 Not Found".</summary>
        protected abstract string Answer(HttpListenerRequest request);

        private async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await m_Listener.GetContextAsync(); }
                catch (Exception) { return; }

                string text;
                lock (this) text = Answer(context.Request);
                byte[] body = Encoding.UTF8.GetBytes(text ?? "Not Found");
                context.Response.StatusCode = text == null ? 404 : 200;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Stop();
            m_Listener.Close();
        }
    }
}
