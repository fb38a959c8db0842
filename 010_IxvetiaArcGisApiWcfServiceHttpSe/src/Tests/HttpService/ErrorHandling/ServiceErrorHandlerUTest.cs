/*
 * Unit tests for ServiceErrorHandler and AuthentificationInterceptor.GetAuthorisationErrorKey. One
 * test checks that an HTML error page parsed as an unauthorized error comes back as a fixed
 * localised message. The others check that a 401 ApiException gets the localised authorisation
 * text only when it carries one of the known authorisation keys. Each expected string comes from
 * GlobalisationHelper.LocaliseString, the same lookup the handler's output is compared against, so
 * the assertions do not depend on a particular language.
 */
#region

using System;
using System.Net;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.Globalisation.Helper;
using Ixvetia.WebOffice.Rest.Authentification;
using Ixvetia.WebOffice.Rest.Client;

#endregion

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService.ErrorHandling
{
    /// <summary>
    /// The fixture holds no fields; every test builds its own inputs, so the tests can run in any
    /// order.
    /// </summary>
    [TestFixture]
    internal class ServiceErrorHandlerUTest
    {
        [Test]
        public void TestUnauthorizedResponse()
        {
            // A complete German-language HTML error page from a web server, reporting a 404.11
            // rejection of a double-escaped request URL. It is passed whole, with its style block
            // and tables, so the parser has to work on a full page rather than a short snippet.
            var errorMessage =
                "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\"> \r\n<html xmlns=\"http://www.w3.org/1999/xhtml\"> \r\n<head> \r\n<title>IIS 10.0 Detaillierter Fehler - 404.11 - Not Found</title> \r\n<style type=\"text/css\"> \r\n<!-- \r\nbody{margin:0;font-size:.7em;font-family:Verdana,Arial,Helvetica,sans-serif;} \r\ncode{margin:0;color:#006600;font-size:1.1em;font-weight:bold;} \r\n.config_source code{font-size:.8em;color:#000000;} \r\npre{margin:0;font-size:1.4em;word-wrap:break-word;} \r\nul,ol{margin:10px 0 10px 5px;} \r\nul.first,ol.first{margin-top:5px;} \r\nfieldset{padding:0 15px 10px 15px;word-break:break-all;} \r\n.summary-container fieldset{padding-bottom:5px;margin-top:4px;} \r\nlegend.no-expand-all{padding:2px 15px 4px 10px;margin:0 0 0 -12px;} \r\nlegend{color:#333333;;margin:4px 0 8px -12px;_margin-top:0px; \r\nfont-weight:bold;font-size:1em;} \r\na:link,a:visited{color:#007EFF;font-weight:bold;} \r\na:hover{text-decoration:none;} \r\nh1{font-size:2.4em;margin:0;color:#FFF;} \r\nh2{font-size:1.7em;margin:0;color:#CC0000;} \r\nh3{font-size:1.4em;margin:10px 0 0 0;color:#CC0000;} \r\nh4{font-size:1.2em;margin:10px 0 5px 0; \r\n}#header{width:96%;margin:0 0 0 0;padding:6px 2% 6px 2%;font-family:\"trebuchet MS\",Verdana,sans-serif; \r\n color:#FFF;background-color:#5C87B2; \r\n}#content{margin:0 0 0 2%;position:relative;} \r\n.summary-container,.content-container{background:#FFF;width:96%;margin-top:8px;padding:10px;position:relative;} \r\n.content-container p{margin:0 0 10px 0; \r\n}#details-left{width:35%;float:left;margin-right:2%; \r\n}#details-right{width:63%;float:left;overflow:hidden; \r\n}#server_version{width:96%;_height:1px;min-height:1px;margin:0 0 5px 0;padding:11px 2% 8px 2%;color:#FFFFFF; \r\n background-color:#5A7FA5;border-bottom:1px solid #C1CFDD;border-top:1px solid #4A6C8E;font-weight:normal; \r\n font-size:1em;color:#FFF;text-align:right; \r\n}#server_version p{margin:5px 0;} \r\ntable{margin:4px 0 4px 0;width:100%;border:none;} \r\ntd,th{vertical-align:top;padding:3px 0;text-align:left;font-weight:normal;border:none;} \r\nth{width:30%;text-align:right;padding-right:2%;font-weight:bold;} \r\nthead th{background-color:#ebebeb;width:25%; \r\n}#details-right th{width:20%;} \r\ntable tr.alt td,table tr.alt th{} \r\n.highlight-code{color:#CC0000;font-weight:bold;font-style:italic;} \r\n.clear{clear:both;} \r\n.preferred{padding:0 5px 2px 5px;font-weight:normal;background:#006633;color:#FFF;font-size:.8em;} \r\n--> \r\n</style> \r\n \r\n</head> \r\n<body> \r\n<div id=\"content\"> \r\n<div class=\"content-container\"> \r\n  <h3>HTTP-Fehler 404.11 - Not Found</h3> \r\n  <h4>Das Anforderungsfilterungsmodul ist so konfiguriert, dass Anforderungen abgelehnt werden, die eine doppelte Escapesequenz enthalten.</h4> \r\n</div> \r\n<div class=\"content-container\"> \r\n <fieldset><h4>Wahrscheinlichste Ursachen:</h4> \r\n  <ul>  <li>Die Anforderung enthielt eine doppelte Escapesequenz, und die Anforderungsfilterung ist auf dem Webserver so konfiguriert, dass doppelte Escapesequenzen abgelehnt werden.</li> </ul> \r\n </fieldset> \r\n</div> \r\n<div class=\"content-container\"> \r\n <fieldset><h4>Mögliche Vorgehensweise:</h4> \r\n  <ul>  <li>Überprüfen Sie die Einstellungen für \"configuration/system.webServer/security/requestFiltering@allowDoubleEscaping\" in der Datei \"applicationhost.config\" oder \"web.config\".</li> </ul> \r\n </fieldset> \r\n</div> \r\n \r\n<div class=\"content-container\"> \r\n <fieldset><h4>Detaillierte Fehlerinformationen:</h4> \r\n  <div id=\"details-left\"> \r\n   <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"> \r\n    <tr class=\"alt\"><th>Modul</th><td>&nbsp;&nbsp;&nbsp;RequestFilteringModule</td></tr> \r\n    <tr><th>Benachrichtigung</th><td>&nbsp;&nbsp;&nbsp;BeginRequest</td></tr> \r\n    <tr class=\"alt\"><th>Handler</th><td>&nbsp;&nbsp;&nbsp;StaticFile</td></tr> \r\n    <tr><th>Fehlercode</th><td>&nbsp;&nbsp;&nbsp;0x00000000</td></tr> \r\n     \r\n   </table> \r\n  </div> \r\n  <div id=\"details-right\"> \r\n   <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"> \r\n    <tr class=\"alt\"><th>Angeforderte URL</th><td>&nbsp;&nbsp;&nbsp;http://ws-host01.example:80/WebOffice/rest/webauthor/osm-services/https%3a%2f%2ftile.openstreetmap.org?subdomains=a%7Cb%7Cc&amp;header_user_agent=&amp;checktile=0%2F0%2F0&amp;timeout_sec=60</td></tr> \r\n    <tr><th>Physischer Pfad</th><td>&nbsp;&nbsp;&nbsp;C:\\inetpub\\wwwroot\\WebOffice\\rest\\webauthor\\osm-services\\https%3a%2f%2ftile.openstreetmap.org</td></tr> \r\n    <tr class=\"alt\"><th>Anmeldemethode</th><td>&nbsp;&nbsp;&nbsp;Noch unbestimmt</td></tr> \r\n    <tr><th>Benutzeranmeldung</th><td>&nbsp;&nbsp;&nbsp;Noch unbestimmt</td></tr> \r\n     \r\n   </table> \r\n   <div class=\"clear\"></div> \r\n  </div> \r\n </fieldset> \r\n</div> \r\n \r\n<div class=\"content-container\"> \r\n <fieldset><h4>Weitere Informationen:</h4> \r\n  Hierbei handelt es sich um ein Sicherheitsfeature. Ändern Sie dieses Feature nur, wenn Sie sich über die Auswirkungen der Änderung vollständig im Klaren sind. Vor dem Ändern dieses Werts sollten Sie eine Ablaufverfolgung im Netzwerk ausführen, um sicherzustellen, dass die Anforderung nicht bösartig ist. Wenn doppelte Escapesequenzen vom Server zugelassen werden, ändern Sie die Einstellung \"configuration/system.webServer/security/requestFiltering@allowDoubleEscaping\". Dies kann auf eine falsch formatierte URL zurückzuführen sein, die von einem böswilligen Benutzer an den Server gesendet wurde. \r\n  <p><a href=\"https://go.microsoft.com/fwlink/?LinkID=62293&amp;IIS70Error=404,11,0x00000000,16299\">Weitere Informationen anzeigen &raquo;</a></p> \r\n   \r\n </fieldset> \r\n</div> \r\n</div> \r\n</body> \r\n</html>";
            // ParseHtmlMessage receives UNAUTHORIZED, the status value 402, the page and an empty
            // fourth argument. The test requires the localised
            // WCF_CONNECTION_HTTP_WEBOFFICE_VERSION_TOO_LOW text in return, rather than any text
            // taken from the page itself.
            Assert.AreEqual(
                GlobalisationHelper.LocaliseString("WCF_CONNECTION_HTTP_WEBOFFICE_VERSION_TOO_LOW"),
                ServiceErrorHandler.ParseHtmlMessage(MapErrorType.UNAUTHORIZED, 402, errorMessage, ""));
        }

        /// <summary>
        /// Runs once per key; both authorisation keys must lead to the same kind of result from
        /// GetError.
        /// </summary>
        [TestCase("AUTHORISATION_DENIED")]
        [TestCase("AUTHORISATION_NO_PASSWORD")]
        public void TestAuthorisationErrorShowsPasswordMessage(string key)
        {
            // The exception mirrors an unauthorized response: 401 status, a message made of the
            // prefix and the key's localised text, and the key itself as the third argument.
            // GetAuthorisationErrorKey reads that third argument, as the last test shows.
            var ex = new ApiException((int) HttpStatusCode.Unauthorized, "ProcessUnauthorizedResponse: " + GlobalisationHelper.LocaliseString(key), key);
            // GetError returns a pair: the error type first, then the message shown to the user.
            var err = new ServiceErrorHandler().GetError(ex);
            Assert.AreEqual(MapErrorType.UNAUTHORIZED, err.Item1);
            // The key's localised text must survive into the final message.
            StringAssert.Contains(GlobalisationHelper.LocaliseString(key), err.Item2);
            // When a specific authorisation key is present, the generic connection-failed message
            // must not be used.
            StringAssert.DoesNotContain(GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_FAILED"), err.Item2);
        }

        [Test]
        public void TestOtherUnauthorizedErrorIsNoPasswordMessage()
        {
            // Same 401 status and prefix, but no key argument, so the exception carries no
            // authorisation key.
            var ex = new ApiException((int) HttpStatusCode.Unauthorized, "ProcessUnauthorizedResponse: RetrieveTokenAndStoreItWithAuthorisationUrl: ...");
            // Confirms the precondition for the next assertion: this exception has no recognised
            // key.
            Assert.IsNull(AuthentificationInterceptor.GetAuthorisationErrorKey(ex));
            // Without a key, the handler must produce some other message and not the
            // denied-password text.
            StringAssert.DoesNotContain(GlobalisationHelper.LocaliseString("AUTHORISATION_DENIED"), new ServiceErrorHandler().GetError(ex).Item2);
        }

        [Test]
        public void TestAuthorisationErrorKeyOnlyForKnownKeys()
        {
            // A known key passed as the third argument is returned unchanged.
            Assert.AreEqual("AUTHORISATION_DENIED", AuthentificationInterceptor.GetAuthorisationErrorKey(new ApiException((int) HttpStatusCode.Unauthorized, "m", "AUTHORISATION_DENIED")));
            // Any other content in that slot, here a JSON error body, yields null rather than
            // being treated as a key.
            Assert.IsNull(AuthentificationInterceptor.GetAuthorisationErrorKey(new ApiException((int) HttpStatusCode.Unauthorized, "m", "{\"error\": \"UNAUTHORIZED_FOR_REST_API\"}")));
            // The cast selects the ApiException overload; a null exception gives null instead of
            // throwing.
            Assert.IsNull(AuthentificationInterceptor.GetAuthorisationErrorKey(null as ApiException));
        }
    }
}
