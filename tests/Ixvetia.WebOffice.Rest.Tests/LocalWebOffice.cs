/*
 * Serves a WebOffice REST endpoint on a free loopback port for tests. A background thread takes
 * one request at a time, records it in Requests, asks the test's answer function for a Reply and
 * writes back its status, headers and UTF-8 JSON body. Requests is filled by the serving thread
 * and read by the test. Dispose closes the listener, which ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ixvetia.WebOffice.Rest.Tests
{
    /// <summary>
    /// A WebOffice REST endpoint on 127.0.0.1 (free port): records each request and answers it with
    /// the reply the test gives for it.
    /// </summary>
    public sealed class LocalWebOffice : IDisposable
    {
        public class Reply
        {
            /// <summary>
            /// With nothing set, a Reply is a 200 carrying an empty JSON object.
            /// </summary>
            public int Status = 200;
            public string Body = "{}";
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
        }

        public class Request
        {
            public string Method;
            public string Path;
            public string Query;
            public string Body;
            public WebHeaderCollection Headers;
        }

        private readonly HttpListener _Listener = new HttpListener();
        private readonly Func<Request, Reply> _Answer;

        public List<Request> Requests { get; } = new List<Request>();

        public string BaseUrl { get; }

        public LocalWebOffice(Func<Request, Reply> answer)
        {
            _Answer = answer;
            // Port 0 lets the system choose a free port. The probe is stopped again so the
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end with a slash, so "/rest/" keeps its trailing slash.
            BaseUrl = $"http://127.0.0.1:{port}/rest/";
            _Listener.Prefixes.Add(BaseUrl);
            _Listener.Start();
            // A background thread does not keep the test process alive if Dispose is never
            // reached.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives. After Close it throws, and the
                    // thread returns.
                    context = _Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                // The body is read in full and the headers are copied into a new collection, so
                // the record can still be read after the response is closed.
                var request = new Request
                {
                    Method = context.Request.HttpMethod,
                    Path = context.Request.Url.AbsolutePath,
                    Query = context.Request.Url.Query,
                    Body = new StreamReader(context.Request.InputStream).ReadToEnd(),
                    Headers = new WebHeaderCollection { context.Request.Headers }
                };
                // The request is recorded before it is answered, so Requests keeps the order of
                // arrival.
                lock (Requests)
                {
                    Requests.Add(request);
                }

                var reply = _Answer(request);
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = "application/json";
                foreach (var header in reply.Headers)
                {
                    context.Response.AddHeader(header.Key, header.Value);
                }
                var bytes = Encoding.UTF8.GetBytes(reply.Body);
                // Setting the length before writing sends the body with a fixed Content-Length
                // instead of chunked.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Closing stops the listener and frees the port; Serve then leaves its loop.
            _Listener.Close();
        }
    }
}
