/*
 * Turns XML elements of two OGC service kinds into ServiceInformationDto objects with fixed
 * values. It checks which BaseServiceInfo subtype EsriHttpServiceInfoFactory makes and which
 * values it carries over. A DTO of no known kind must throw.
 */
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using NUnit.Framework;
using XmlDocument = Ixvetia.Shared.XmlAdapter.XmlDocument;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: a service of the project (read by 008 from its XML element) becomes the connection description the
    /// connector loads the map with.
    /// </summary>
    [TestFixture]
    public class EsriHttpServiceInfoFactoryTest
    {
        /// <summary>
        /// Only the element name varies between calls and every other value is fixed, so the
        /// returned type shows how the name decides the kind.
        /// </summary>
        private static BaseServiceInfo InfoOfServiceElement(string elementName)
        {
            var element = new XmlDocument("<" + elementName + " />").DocumentElement;
            // The URL has spaces at both ends, which the assertion below expects to be trimmed.
            ServiceInformationDto dto = new ServiceInformationFactory().GetServiceInformation(element, "m1", "gis", "encrypted",
                "secret", "tiles", " https://maps.example/ogc ", null, "Tiles", false, "Agent", "https://portal.example/", false, null,
                null, null, null, null, false, new string[0]);
            return new EsriHttpServiceInfoFactory().GetHttpService(dto);
        }

        [Test]
        public void WmtsAndWmsServicesGetTheirOwnDescriptionWithUrlCredentialsAndHeaders()
        {
            var wmts = InfoOfServiceElement("ogc-mapservice-wmts");
            var wms = InfoOfServiceElement("ogc-mapservice");

            Assert.That(wmts, Is.TypeOf<WmtsServiceInfo>());
            Assert.That(wms, Is.TypeOf<WmsServiceInfo>());
            // Both kinds share BaseOgcMapserviceInfo, which carries the URL, credentials and
            // headers checked next.
            var ogc = (BaseOgcMapserviceInfo)wmts;
            Assert.That(new[] { ogc.Url, ogc.Username, ogc.Password, ogc.HeaderUserAgent, ogc.HeaderReferer },
                Is.EqualTo(new[] { "https://maps.example/ogc", "gis", "secret", "Agent", "https://portal.example/" }));
        }

        [Test]
        public void AServiceOfNoKnownKindIsRefused()
        {
            Assert.Throws<IxvetiaException>(() => new EsriHttpServiceInfoFactory().GetHttpService(new ServiceInformationDto()));
        }
    }
}
