/*
 * Turns each HttpListener request into an HttpRequestMessage, runs it through an in-memory Web API
 * pipeline and copies the answer back. Start builds the pipeline and the listener, then returns
 * while Listen accepts contexts on the thread pool and gives each one its own Answer task. Stop
 * closes the listener, which ends Listen. Start is the only method that sets the listener and
 * invoker fields, and the other methods use them, so Start must run first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dispatcher;

namespace Ixvetia.ArcGisApi.Rest.Server
{
    /// <summary>
    /// Hosts the Web API controllers of the subclass's assembly (attribute routes and api/v1/{controller}/{action}/{id})
    /// on an HttpListener at the given url. Only that assembly is searched for controllers: Mono fails to check types
    /// whose fields come from WPF (as in Ixvetia.Shared), which the default search of all loaded assemblies touches.
    /// xmlDocPath names the controllers' XML documentation; the host itself does not read it.
    /// </summary>
    public abstract class WebServer
    {
        private HttpListener _listener;
        private HttpMessageInvoker _invoker;

        public void Start(string xmlDocPath, string url)
        {
            var config = new HttpConfiguration();
            // GetType() is the runtime subclass, so controllers come from the derived class's
            // assembly, not from the one holding WebServer.
            config.Services.Replace(typeof(IAssembliesResolver), new ControllerAssembly(GetType().Assembly));
            config.MapHttpAttributeRoutes();
            // Example: api/v1/orders/get/5 gives controller orders, action get and id 5; the id
            // may be left out.
            config.Routes.MapHttpRoute("DefaultApi", "api/v1/{controller}/{action}/{id}", new { id = RouteParameter.Optional });
            // The invoker passes requests through the Web API handlers in memory; it opens no
            // socket of its own.
            _invoker = new HttpMessageInvoker(new HttpServer(config));
            _listener = new HttpListener();
            _listener.Prefixes.Add(url.TrimEnd('/') + "/");
            _listener.Start();
            Task.Run(Listen);
        }

        public virtual void Stop()
        {
            // The null checks let Stop run before Start. Closing the listener makes the pending
            // GetContextAsync in Listen throw.
            _listener?.Close();
            _invoker?.Dispose();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // When Stop closes the listener this throws, and the loop ends instead of
                // spinning.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        private async Task Answer(HttpListenerContext context)
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
                if (context.Request.HasEntityBody)
                    request.Content = new StreamContent(context.Request.InputStream);
                // The request's header collection rejects some headers, such as Content-Type, and
                // these go to the content headers instead. A request without a body has no
                // content, so such headers are dropped.
                foreach (var name in context.Request.Headers.AllKeys)
                    if (!request.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name)))
                        request.Content?.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name));
                using (var response = await _invoker.SendAsync(request, CancellationToken.None))
                {
                    context.Response.StatusCode = (int)response.StatusCode;
                    // With no content only the status is sent; the finally block still closes the
                    // response.
                    if (response.Content == null) return;
                    context.Response.ContentType = response.Content.Headers.ContentType?.ToString();
                    // The whole body is buffered so its length can be set before anything is
                    // written.
                    var body = await response.Content.ReadAsByteArrayAsync();
                    context.Response.ContentLength64 = body.Length;
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                }
            }
            catch (Exception)
            {
                // Any exception, including one raised by a controller, becomes status 500.
                context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }
            finally
            {
                context.Response.Close();
            }
        }

        private class ControllerAssembly : IAssembliesResolver
        {
            private readonly Assembly _assembly;
            public ControllerAssembly(Assembly assembly) => _assembly = assembly;
            public ICollection<Assembly> GetAssemblies() => new[] { _assembly };
        }
    }
}
