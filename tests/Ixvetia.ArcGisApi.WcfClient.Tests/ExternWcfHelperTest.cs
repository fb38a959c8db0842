using System;
using System.ServiceModel;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.WcfClient.Extern;
using Ixvetia.ArcGisApi.WcfClient.Extern.Exception;

namespace Ixvetia.ArcGisApi.WcfClient.Tests
{
    /// <summary>
    /// The add-in's in-process client (002) finds the connector's duplex service through the url the host (018 WcfServer)
    /// leaves in the AppDomain data; without a host it builds no client. (A client on the named pipe binding cannot be
    /// built under Mono: "Channel type IDuplexSessionChannel is not supported".)
    /// </summary>
    [TestFixture]
    public class ExternWcfHelperTest
    {
        [Test]
        public void WithoutARunningHostNoDuplexClientIsBuilt()
        {
            Assert.Throws<WebOfficeAuthorMissingException>(() => WcfHelper.GetDuplexClient());
        }

        /// <summary>
        /// A failing call aborts the channel and reaches the caller; a faulted channel is not used, only the exception
        /// callback runs.
        /// </summary>
        [Test]
        public void UsingAbortsTheChannelOnAFailedCallAndSkipsAFaultedOne()
        {
            var client = new Mock<ICommunicationObject>();
            client.Setup(c => c.State).Returns(CommunicationState.Opened);
            Assert.Throws<TimeoutException>(() => client.Object.Using(c => throw new TimeoutException()));
            client.Verify(c => c.Abort());
            client.Verify(c => c.Close(), Times.Never());

            client.Setup(c => c.State).Returns(CommunicationState.Faulted);
            bool worked = false, reported = false;
            client.Object.Using(c => worked = true, () => reported = true);
            Assert.IsFalse(worked);
            Assert.IsTrue(reported);
        }
    }
}
