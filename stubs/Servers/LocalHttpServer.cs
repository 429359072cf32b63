// Stand-in for the game's servers (CDN and game API): the plain HTTP listener on 127.0.0.1 both stand-ins answer on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    /// <summary>One request as a stand-in sees it: method, path (without the leading '/'), headers and body.</summary>
    public sealed class LocalRequest
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Header(string name) { string v; return Headers.TryGetValue(name, out v) ? v : null; }
        public string BodyText { get { return Encoding.UTF8.GetString(Body); } }
    }

    /// <summary>The answer: status code, content type and body.</summary>
    public sealed class LocalResponse
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        public static LocalResponse Text(string text, string contentType = "application/json; charset=utf-8")
        {
            return new LocalResponse { ContentType = contentType, Body = Encoding.UTF8.GetBytes(text ?? string.Empty) };
        }
        public static LocalResponse NotFound(string path)
        {
            return new LocalResponse { Status = 404, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes("not found: " + path) };
        }
    }

    /// <summary>
    /// An HttpListener on 127.0.0.1 at a free port, answering each request with the handler on a thread of its own.
    /// Start picks the port; Stop closes the listener.
    /// </summary>
    public sealed class LocalHttpServer
    {
        readonly string m_name;
        readonly Func<LocalRequest, LocalResponse> m_handler;
        HttpListener m_listener;
        Thread m_thread;

        public LocalHttpServer(string name, Func<LocalRequest, LocalResponse> handler)
        {
            m_name = name;
            m_handler = handler;
        }

        /// <summary>"http://127.0.0.1:port/" while running, else null.</summary>
        public string Url { get; private set; }
        public int Port { get; private set; }

        public void Start()
        {
            if (m_listener != null)
                return;
            for (int attempt = 0; ; attempt++)
            {
                int port = FreePort();
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException)
                {
                    // Another process took the port between the probe and the start: try the next one.
                    listener.Close();
                    if (attempt >= 10) throw;
                    continue;
                }
                m_listener = listener;
                Port = port;
                Url = "http://127.0.0.1:" + port + "/";
                break;
            }
            HttpListener running = m_listener;
            m_thread = new Thread(() => Serve(running)) { IsBackground = true, Name = m_name };
            m_thread.Start();
        }

        public void Stop()
        {
            HttpListener listener = m_listener;
            m_listener = null;
            Url = null;
            Port = 0;
            if (listener == null)
                return;
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
            if (m_thread != null && m_thread != Thread.CurrentThread)
                m_thread.Join(2000);
            m_thread = null;
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (InvalidOperationException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            LocalResponse response;
            try
            {
                LocalRequest request = new LocalRequest { Method = context.Request.HttpMethod };
                // The raw URL keeps what the client wrote ('&' parts without a '?' included).
                string raw = context.Request.RawUrl ?? "/";
                request.Path = Uri.UnescapeDataString(raw.TrimStart('/'));
                foreach (string name in context.Request.Headers.AllKeys)
                    if (name != null) request.Headers[name] = context.Request.Headers[name];
                using (MemoryStream ms = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(ms);
                    request.Body = ms.ToArray();
                }
                response = m_handler(request) ?? LocalResponse.NotFound(request.Path);
            }
            catch (Exception e)
            {
                Console.WriteLine("[{0}] error: {1}", m_name, e);
                response = new LocalResponse { Status = 500, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(e.Message) };
            }
            try
            {
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = response.ContentType;
                context.Response.ContentLength64 = response.Body.Length;
                context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                context.Response.OutputStream.Close();
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }
    }
}
