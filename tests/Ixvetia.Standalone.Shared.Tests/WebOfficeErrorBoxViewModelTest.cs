/*
 * Feeds the error box an error message, service URL and error type with one shared profile, and
 * checks which WebOffice link and message it builds. An https URL with WebOfficeCannotOpenSite
 * gets a certificate import link and an http URL gets none. Another error type gets the code in
 * its message and a logging link, and a null message clears the error.
 */
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: the WebOffice error box shows the error with a link to WebOffice's certificate import (certificate error of
    /// an https service) or to its WCF logging (any other error code).
    /// </summary>
    [TestFixture]
    public class WebOfficeErrorBoxViewModelTest
    {
        /// <summary>
        /// The space in the password shows the encoding used in the links: a b becomes a+b.
        /// </summary>
        private static readonly ConfigurationProfile Profile = new ConfigurationProfile { WOUrl = "http://127.0.0.1/wo", WOAdminPassword = "a b" };

        [Test]
        public void ACertificateErrorOfAnHttpsServiceLinksToTheCertificateImport()
        {
            var box = new WebOfficeErrorBoxViewModel();

            box.Reset(Profile, "cannot open", "https://127.0.0.1/arcgis/rest/services/Roads/MapServer", MapErrorType.WebOfficeCannotOpenSite);

            Assert.That(box.IsHasError, Is.True);
            Assert.That(box.WebOfficeCertificateImportURL, Does.StartWith("http://127.0.0.1/wo/checkcertificate.aspx?&password=a+b&url=https://127.0.0.1"));
            Assert.That(box.WebOfficeCertificateImportURL, Does.EndWith("&import=1"));
            // This flag reads false for the https case and true for the http case below.
            Assert.That(box.IsWOCertificateErrorWithHttpsUrl, Is.False);
        }

        [Test]
        public void ACertificateErrorOfAnHttpServiceOffersNoImport()
        {
            var box = new WebOfficeErrorBoxViewModel();

            box.Reset(Profile, "cannot open", "http://127.0.0.1/arcgis/rest/services/Roads/MapServer", MapErrorType.WebOfficeCannotOpenSite);

            Assert.That(box.WebOfficeCertificateImportURL, Is.Empty);
            Assert.That(box.IsWOCertificateErrorWithHttpsUrl, Is.True);
        }

        [Test]
        public void AnotherErrorCodeIsNamedInTheMessageAndLinksToTheLogging()
        {
            var box = new WebOfficeErrorBoxViewModel();

            box.Reset(Profile, "timeout", "https://127.0.0.1/arcgis/rest/services/Roads/MapServer", MapErrorType.ServiceItemNotLoaded);

            Assert.That(box.ServiceErrorMessage, Is.EqualTo("Error: timeout (code: ServiceItemNotLoaded)"));
            // The logging link uses the same page and password as the import link, with WCF debug
            // logging parameters instead of a URL.
            Assert.That(box.WebOfficeLoggingUrl, Is.EqualTo("http://127.0.0.1/wo/checkcertificate.aspx?&password=a+b&logWcf=current&logLevelWcf=debug"));
            Assert.That(box.WebOfficeCertificateImportURL, Is.Empty);

            box.Reset(Profile, null);

            Assert.That(box.IsHasError, Is.False);
        }
    }
}
