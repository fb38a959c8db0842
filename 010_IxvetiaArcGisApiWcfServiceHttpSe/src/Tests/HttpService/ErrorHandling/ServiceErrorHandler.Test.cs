/*
 * Checks how ServiceErrorHandler.ParseHtmlMessage turns a raw HTML error page into a message for
 * the user. The single NUnit test gives it a complete German-language server error page together
 * with an error type and a status code, and compares the result with a localised resource string.
 * The expected value comes from GlobalisationHelper.LocaliseString, so the assertion follows
 * whatever text the active resources hold rather than a hard-coded sentence.
 */
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Globalisation.Helper;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.Shared;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService.ErrorHandling
{
    using NUnit.Framework;

    /// <summary>
    /// An NUnit fixture with no setup; the handler method under test is static, so no instance or
    /// mocks are needed.
    /// </summary>
    [TestFixture]
    class ServiceErrorHandlerUTest
    {
        /// <summary>
        /// Passes MapErrorType.WEBOFFICE_UNAUTHORIZED with status 402, an empty fourth argument and
        /// a null fifth, and expects the text behind WCF_CONNECTION_HTTP_WEBOFFICE_VERSION_TOO_LOW.
        /// </summary>
        [Test]
        public void TestUnauthorizedResponse()
        {
            // A verbatim string holding the whole page as a server sends it: styles, a heading
            // with status 404.11, a note that request filtering rejected a double escape sequence,
            // and detail tables with the requested URL and physical path. Doubled quotes are how a
            // verbatim literal writes a quote. This text is the parser's input, so editing the
            // markup changes what the test exercises.
            var stringToParse = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Strict//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd""> 
<html xmlns=""http://www.w3.org/1999/xhtml""> 
<head> 
<title>IIS 10.0 Detaillierter Fehler - 404.11 - Not Found</title> 
<style type=""text/css""> 
<!-- 
body{margin:0;font-size:.7em;font-family:Verdana,Arial,Helvetica,sans-serif;} 
code{margin:0;color:#006600;font-size:1.1em;font-weight:bold;} 
.config_source code{font-size:.8em;color:#000000;} 
pre{margin:0;font-size:1.4em;word-wrap:break-word;} 
ul,ol{margin:10px 0 10px 5px;} 
ul.first,ol.first{margin-top:5px;} 
fieldset{padding:0 15px 10px 15px;word-break:break-all;} 
.summary-container fieldset{padding-bottom:5px;margin-top:4px;} 
legend.no-expand-all{padding:2px 15px 4px 10px;margin:0 0 0 -12px;} 
legend{color:#333333;;margin:4px 0 8px -12px;_margin-top:0px; 
font-weight:bold;font-size:1em;} 
a:link,a:visited{color:#007EFF;font-weight:bold;} 
a:hover{text-decoration:none;} 
h1{font-size:2.4em;margin:0;color:#FFF;} 
h2{font-size:1.7em;margin:0;color:#CC0000;} 
h3{font-size:1.4em;margin:10px 0 0 0;color:#CC0000;} 
h4{font-size:1.2em;margin:10px 0 5px 0; 
}#header{width:96%;margin:0 0 0 0;padding:6px 2% 6px 2%;font-family:""trebuchet MS"",Verdana,sans-serif; 
 color:#FFF;background-color:#5C87B2; 
}#content{margin:0 0 0 2%;position:relative;} 
.summary-container,.content-container{background:#FFF;width:96%;margin-top:8px;padding:10px;position:relative;} 
.content-container p{margin:0 0 10px 0; 
}#details-left{width:35%;float:left;margin-right:2%; 
}#details-right{width:63%;float:left;overflow:hidden; 
}#server_version{width:96%;_height:1px;min-height:1px;margin:0 0 5px 0;padding:11px 2% 8px 2%;color:#FFFFFF; 
 background-color:#5A7FA5;border-bottom:1px solid #C1CFDD;border-top:1px solid #4A6C8E;font-weight:normal; 
 font-size:1em;color:#FFF;text-align:right; 
}#server_version p{margin:5px 0;} 
table{margin:4px 0 4px 0;width:100%;border:none;} 
td,th{vertical-align:top;padding:3px 0;text-align:left;font-weight:normal;border:none;} 
th{width:30%;text-align:right;padding-right:2%;font-weight:bold;} 
thead th{background-color:#ebebeb;width:25%; 
}#details-right th{width:20%;} 
table tr.alt td,table tr.alt th{} 
.highlight-code{color:#CC0000;font-weight:bold;font-style:italic;} 
.clear{clear:both;} 
.preferred{padding:0 5px 2px 5px;font-weight:normal;background:#006633;color:#FFF;font-size:.8em;} 
--> 
</style> 
 
</head> 
<body> 
<div id=""content""> 
<div class=""content-container""> 
  <h3>HTTP-Fehler 404.11 - Not Found</h3> 
  <h4>Das Anforderungsfilterungsmodul ist so konfiguriert, dass Anforderungen abgelehnt werden, die eine doppelte Escapesequenz enthalten.</h4> 
</div> 
<div class=""content-container""> 
 <fieldset><h4>Wahrscheinlichste Ursachen:</h4> 
  <ul>  <li>Die Anforderung enthielt eine doppelte Escapesequenz, und die Anforderungsfilterung ist auf dem Webserver so konfiguriert, dass doppelte Escapesequenzen abgelehnt werden.</li> </ul> 
 </fieldset> 
</div> 
<div class=""content-container""> 
 <fieldset><h4>Mögliche Vorgehensweise:</h4> 
  <ul>  <li>Überprüfen Sie die Einstellungen für ""configuration/system.webServer/security/requestFiltering@allowDoubleEscaping"" in der Datei ""applicationhost.config"" oder ""web.config"".</li> </ul> 
 </fieldset> 
</div> 
 
<div class=""content-container""> 
 <fieldset><h4>Detaillierte Fehlerinformationen:</h4> 
  <div id=""details-left""> 
   <table border=""0"" cellpadding=""0"" cellspacing=""0""> 
    <tr class=""alt""><th>Modul</th><td>&nbsp;&nbsp;&nbsp;RequestFilteringModule</td></tr> 
    <tr><th>Benachrichtigung</th><td>&nbsp;&nbsp;&nbsp;BeginRequest</td></tr> 
    <tr class=""alt""><th>Handler</th><td>&nbsp;&nbsp;&nbsp;StaticFile</td></tr> 
    <tr><th>Fehlercode</th><td>&nbsp;&nbsp;&nbsp;0x00000000</td></tr> 
     
   </table> 
  </div> 
  <div id=""details-right""> 
   <table border=""0"" cellpadding=""0"" cellspacing=""0""> 
    <tr class=""alt""><th>Angeforderte URL</th><td>&nbsp;&nbsp;&nbsp;http://host01.example:80/WebOffice/rest/webauthor/osm-services/https%3a%2f%2ftile.openstreetmap.org?subdomains=a%7Cb%7Cc&amp;header_user_agent=&amp;checktile=0%2F0%2F0&amp;timeout_sec=60</td></tr> 
    <tr><th>Physischer Pfad</th><td>&nbsp;&nbsp;&nbsp;C:\inetpub\wwwroot\WebOffice\rest\webauthor\osm-services\https%3a%2f%2ftile.openstreetmap.org</td></tr> 
    <tr class=""alt""><th>Anmeldemethode</th><td>&nbsp;&nbsp;&nbsp;Noch unbestimmt</td></tr> 
    <tr><th>Benutzeranmeldung</th><td>&nbsp;&nbsp;&nbsp;Noch unbestimmt</td></tr> 
     
   </table> 
   <div class=""clear""></div> 
  </div> 
 </fieldset> 
</div> 
 
<div class=""content-container""> 
 <fieldset><h4>Weitere Informationen:</h4> 
  Hierbei handelt es sich um ein Sicherheitsfeature. Ändern Sie dieses Feature nur, wenn Sie sich über die Auswirkungen der Änderung vollständig im Klaren sind. Vor dem Ändern dieses Werts sollten Sie eine Ablaufverfolgung im Netzwerk ausführen, um sicherzustellen, dass die Anforderung nicht bösartig ist. Wenn doppelte Escapesequenzen vom Server zugelassen werden, ändern Sie die Einstellung ""configuration/system.webServer/security/requestFiltering@allowDoubleEscaping"". Dies kann auf eine falsch formatierte URL zurückzuführen sein, die von einem böswilligen Benutzer an den Server gesendet wurde. 
  <p><a href=""https://go.microsoft.com/fwlink/?LinkID=62293&amp;IIS70Error=404,11,0x00000000,16299"">Weitere Informationen anzeigen &raquo;</a></p> 
   
 </fieldset> 
</div> 
</div> 
</body> 
</html>";
        // The expected text is looked up by resource key at run time with a null second argument,
        // so renaming that key or changing its resource entry must be mirrored here.
        // ParseHtmlMessage receives the error type, the status code 402, the page, an empty string
        // and null, in that order.
        Assert.AreEqual(GlobalisationHelper.LocaliseString("WCF_CONNECTION_HTTP_WEBOFFICE_VERSION_TOO_LOW", null),
            ServiceErrorHandler.ParseHtmlMessage(MapErrorType.WEBOFFICE_UNAUTHORIZED, 402, stringToParse, "", null));
        }
    }
}
