using System.Net;
using System.Net.Sockets;
using NUnit.Framework;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.Tests
{
    [TestFixture]
    public class WcfServerTest
    {
        /// <summary>
        /// In WCF HTTP mode the host takes the base addresses of the numbers 18787.. whose port has no TCP listener yet,
        /// in order (a second connector on the machine takes the next free one).
        /// </summary>
        [Test]
        public void InHttpModeAPortWithAListenerIsSkipped()
        {
            Configuration.IsWcfHttpModeActivated = true;
            Configuration.WCFPortNr = 3;
            var listener = new TcpListener(IPAddress.Loopback, 18788);
            listener.Start();
            try
            {
                var urls = WcfServer.GetNewWcfServiceUrls();

                Assert.AreEqual(2, urls.Count);
                StringAssert.Contains("18787", urls[0]);
                StringAssert.Contains("18789", urls[1]);
            }
            finally
            {
                listener.Stop();
                Configuration.IsWcfHttpModeActivated = false;
                Configuration.WCFPortNr = 10;
            }
        }
    }
}
