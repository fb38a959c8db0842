/*
 * Starts the REST facade on a free loopback port and sends real HTTP GETs to three routes, each
 * expected to answer 200 with an empty JSON object. Stop runs in finally, so a failing assertion
 * does not leave the server listening.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.Rest.Wcf.Tests
{
    [TestFixture]
    public class WebServerWcfTest
    {
        /// <summary>
        /// The facade answers over HTTP on an attribute route (EventController) and on the api/v1/{controller}/{action}
        /// route (MapController); with no connector running each answer is an empty JSON object.
        /// </summary>
        [Test]
        public void FacadeAnswersApiVersionAndEventListOverHttp()
        {
            var port = FreePort();
            var server = new WebServerWcf();
            server.Start("Ixvetia.ArcGisApi.Rest.Wcf.xml", "http://127.0.0.1:" + port);
            try
            {
                using (var client = new HttpClient())
                {
                    // Two paths on EventController, one on MapController; each path is the
                    // assertion message, naming the route that failed.
                    foreach (var path in new[] { "api/v1/Event/ApiVersion", "api/v1/Event/TOC/Layer", "api/v1/Map/ApiVersion" })
                    {
                        // Result blocks until the response arrives.
                        var response = client.GetAsync("http://127.0.0.1:" + port + "/" + path).Result;
                        Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, path);
                        Assert.AreEqual("{}", response.Content.ReadAsStringAsync().Result, path);
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped right after reading it,
            // so the facade can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
