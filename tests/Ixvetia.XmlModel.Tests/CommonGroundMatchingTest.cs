/*
 * Checks that common-ground synchronisation pairs service elements by their server. Two services
 * with the same server but different user names are synchronisation candidates. They do not match
 * when the user name counts, and they do match on the server alone. A second test checks that a
 * layer with one more field keeps a deep distance of at least 1.
 */
using Ixvetia.XmlModel.XmlCommonGround.Service;
using Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation;
using NUnit.Framework;
using XmlDocument = Ixvetia.Shared.XmlAdapter.XmlDocument;

namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// Job 7, common ground: service elements of several projects are paired by their normalised
    /// server, first together with the user name, then without it.
    /// </summary>
    [TestFixture]
    public class CommonGroundMatchingTest
    {
        [Test]
        public void ServicesPairByServerAndUserFirstThenByServerAlone()
        {
            var a = new XmlDocument(@"<ags-onpremise-service server=""https://gis/arcgis/rest/services/a"" username=""u1"" />").DocumentElement;
            var b = new XmlDocument(@"<ags-onpremise-service server=""https://gis/arcgis/rest/services/a"" username=""u2"" />").DocumentElement;
            var service = new ServiceCustomElementSynchronisationService();

            Assert.IsTrue(service.IsCustomSynchronisationElement(a, b));
            // The third argument selects the pass: 0 compares the user names, which differ here,
            // while 1 compares the server alone.
            Assert.IsFalse(service.IsMatch(a, b, 0));
            Assert.IsTrue(service.IsMatch(a, b, 1));
        }

        [Test]
        public void AnElementWithMoreDescendantsIsNoExactMatch()
        {
            var a = new XmlDocument(@"<layer><field name=""a"" /><field name=""b"" /><field name=""c"" /><field name=""d"" /></layer>").DocumentElement;
            var b = new XmlDocument(@"<layer><field name=""a"" /><field name=""b"" /><field name=""c"" /></layer>").DocumentElement;

            // The fourth field of a has no counterpart in b, so the distance cannot be 0.
            Assert.GreaterOrEqual(new XmlElementDistanceService().GetDeepDistance(a, b), 1);
        }
    }
}
