/*
 * Hosts the REST API by starting the base WebServer with a fixed configuration name and local
 * address.
 */
using log4net;
using Ixvetia.ArcGisApi.Rest.Server;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.Rest.Wcf
{
    public class WebServerWcf : WebServer
    {
        private readonly ILog logger = new DefaultLoggerAdapter<WebServerWcf>();

        public void Start()
        {
            // Listens on localhost port 9000.
            Start("Ixvetia.ArcGisApi.Rest.Wcf.xml", "http://localhost:9000");
        }

        public override void Stop()
        {
            base.Stop();
        }
    }
}
