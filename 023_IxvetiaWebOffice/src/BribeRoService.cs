/*
 * Talks to a WebOffice servlet over HTTP: it logs in with ConfigurationProfile.WOAdminPassword to
 * get a session id, lists project resources, triggers project or application reloads, and builds
 * browser and preview URLs. Every request starts from ConfigurationProfile.WOUrl and goes through
 * the injected HttpService. PublishApplication and ReloadApplication first call LoginAsync, then
 * put the returned session id into a pipe-separated, URL-encoded query string. The servlet's XML
 * answers are read by the private Parse helpers, which match elements by local name wherever the
 * servlet uses a default namespace. A timer set up in the constructor runs TestIsOnline at
 * intervals; that check keeps the last status in _IsOnline and raises StatusChangedEvent with the
 * new status and whether it changed.
 */
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Exceptions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Ixvetia.Shared.HttpService.Authentification;

namespace Ixvetia.WebOffice
{
    /// <summary>
    /// Interacts with an Community WebOffice via http requests (BribeRo Servlet).
    /// </summary>
    public class BribeRoService : IBribeRoService
    {
        /// <summary>
        /// WebOffice login retry for validation.
        /// </summary>
        private const int LOGIN_RETRIES = 2;

        /// <summary>
        /// Drives the periodic online check. It stays null when RefreshTime was zero or negative at
        /// construction, and then no automatic checks run.
        /// </summary>
        private System.Timers.Timer _Timer;

        /// <summary>
        /// Status from the previous completed check, starting as false. It is compared with the new
        /// status to fill the 'changed' argument of StatusChangedEvent, so the first online result
        /// reports a change.
        /// </summary>
        private bool _IsOnline;

        /// <summary>
        /// True while TestIsOnline or TestIsOnlineAsync is running. The timer handler reads it and
        /// skips a tick rather than start a second, overlapping check.
        /// </summary>
        private bool _IsOnlineCheckRunning;

        /// <summary>
        /// BribeRo Http service timeout (waiting between WebOffice requests).
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// True when the last login reached the servlet and it answered without a session id (the password was
        /// rejected); false after a successful login and when the servlet was not reached.
        /// </summary>
        public bool IsLoginRejected { get; private set; }

        /// <summary>
        /// Holds the time span value from the Configuration, on which the availability of the WebOffice should be refreshed.
        /// </summary>
        public static System.TimeSpan RefreshTime { get { return Configuration.RefreshCheckWebOffice; } }

        /// <summary>
        /// Status changed of the WebOffice server.
        /// 1. parameter = true: server is on, false: server is off;
        /// 2. parameter = true: server status changed, false: server status did not changed.
        /// </summary>
        public event Action<bool, bool> StatusChangedEvent;

        /// <summary>
        ///  Creates a new Wrapper.
        /// </summary>
        public BribeRoService()
        {
            // Milliseconds that Login and LoginAsync sleep before retrying when the servlet
            // answered with an empty session id.
            Timeout = 1000;// 1 second

            // RefreshTime is read from the static Configuration. A zero or negative span means no
            // timer is created and _Timer stays null.
            if (RefreshTime.TotalMilliseconds <= 0)
                return;

            // With AutoReset the timer fires every interval until it is stopped. Elapsed runs on a
            // thread-pool thread, so StatusChangedEvent handlers raised from a tick run off the
            // thread that created the service.
            _Timer = new System.Timers.Timer();
            _Timer.AutoReset = true;
            _Timer.Interval = RefreshTime.TotalMilliseconds;
            _Timer.Elapsed += _Timer_Elapsed;
            _Timer.Start();
        }

        /// <summary>
        /// Each tick re-reads RefreshTime so a changed configuration alters the interval. It then
        /// runs a blocking online check unless refreshing is disabled, a check is already running,
        /// or the application is idle.
        /// </summary>
        private void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // If the configured span drops to zero or below after start, the timer keeps ticking
            // but every tick returns here without checking.
            if (RefreshTime.TotalMilliseconds <= 0)
                return;

            _Timer.Interval = RefreshTime.TotalMilliseconds;

            if (_IsOnlineCheckRunning)
                return;

            // In idle mode no request is sent, and _IsOnline and StatusChangedEvent are left
            // untouched.
            if (Configuration.IsIdleMode)
                return;

            // The return value is ignored because listeners learn the result through
            // StatusChangedEvent. With the default of 3 retries, one tick can make up to four
            // login attempts.
            TestIsOnline();
        }

        /// <summary>
        ///  Sets the service to request the WebOffice servlet over http.
        /// </summary>
        [Dependency]
        public IHttpService HttpService { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ConfigurationProfile"/> containing the configuration required to use the
        /// <see cref="WebAuthorEditorProvider"/>.
        /// </summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// Tests if the Webauthor/Metafusion service is available.
        /// </summary>
        public async Task<bool> TestIsOnlineAsync()
        {
            // Three retries means up to four login attempts, with a 200 ms pause before each
            // attempt after the first.
            return await TestIsOnlineAsync(3);
        }

        /// <summary>
        /// Tests if the Webauthor/Metafusion service is available.
        /// </summary>
        public bool TestIsOnline()
        {
            // Same default as the async overload; this is the variant the timer handler calls.
            return TestIsOnline(3);
        }

        /// <summary>
        /// Tests if the Webauthor/Metafusion service is available.
        /// </summary>
        public async Task<bool> TestIsOnlineAsync(int retries)
        {
            // The flag is set again by each recursive attempt and cleared when the call returns,
            // so it stays true across the whole chain of attempts.
            _IsOnlineCheckRunning = true;
            bool onlineStatus = false;
            // Without a URL the check reports offline directly. Calling LoginAsync here would
            // throw BribeRoException.
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                onlineStatus = false;
            }
            else
            {
                try
                {
                    // Passes one inner retry, which LoginAsync uses only when the servlet answers
                    // with an empty session id. Any exception counts as offline.
                    onlineStatus = (await LoginAsync(1)).Succeeded;
                }
                catch (Exception )
                {
                    // Do nothing.
                    onlineStatus = false;
                }

                // Not online and retries available.
                if (!onlineStatus && retries > 0)
                {
                    // Thread.Sleep blocks the calling thread for 200 ms before the next attempt,
                    // even on this async path.
                    Thread.Sleep(200);
                    // The recursive call raises StatusChangedEvent and updates _IsOnline itself,
                    // and this frame returns its result directly. The event therefore fires once
                    // per top-level call, after the last attempt. Example: retries 3 with the
                    // server down gives four login attempts and one event (false, changed) when
                    // the previous status was online.
                    return await TestIsOnlineAsync(retries - 1);
                }
            }

            if (StatusChangedEvent != null)
            {

                // The second argument compares with the previous check. If _IsOnline was false and
                // the server is now reachable, the event gets (true, true); a following online
                // check gives (true, false).
                StatusChangedEvent.Invoke(onlineStatus, onlineStatus != _IsOnline);

            }
            // Stored only after the event is raised, so the comparison above sees the previous
            // status.
            _IsOnline = onlineStatus;
            _IsOnlineCheckRunning = false;
            return onlineStatus;
        }

        /// <summary>
        /// Tests if the Webauthor/Metafusion service is available.
        /// </summary>
        public bool TestIsOnline(int retries)
        {
            // Mirrors TestIsOnlineAsync but uses the blocking Login; the same flag, retry, event
            // and status rules apply.
            _IsOnlineCheckRunning = true;
            bool onlineStatus = false;
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                onlineStatus = false;
            }
            else
            {
                try
                {
                    // Login(1) can send two requests when the first answer holds an empty session
                    // id, so one attempt here may take up to Timeout plus two request durations.
                    onlineStatus = Login(1).Succeeded;
                }
                catch (Exception)
                {
                    // Do nothing.
                    onlineStatus = false;
                }

                // Not online and retries available.
                if (!onlineStatus && retries > 0)
                {
                    Thread.Sleep(200);
                    // Only the innermost call reaches the event below; outer frames pass its
                    // result through unchanged.
                    return TestIsOnline(retries - 1);
                }
            }

            if (StatusChangedEvent != null)
            {

                // Raised synchronously. When the timer triggered the check, handlers run on the
                // timer's thread and delay the rest of this method.
                StatusChangedEvent.Invoke(onlineStatus, onlineStatus != _IsOnline);

            }
            _IsOnline = onlineStatus;
            // Cleared last, so the timer keeps skipping ticks until status storage and event
            // handling are finished.
            _IsOnlineCheckRunning = false;
            return onlineStatus;
        }

        /// <summary>
        /// Logs in to the bribero servlet and returns the session id.
        /// </summary>
        /// <returns></returns>
        public async Task<HttpResult> LoginAsync(int retries, Action<string, bool> statusCallback = null)
        {
            // Builds the login URL, sends one GET, and turns the XML answer into an HttpResult
            // that carries the session id. Transport failures and exceptions inside the try block
            // come back as failed results rather than thrown exceptions.
            string sessionId = null;
            // This check sits outside the try block, so a missing URL reaches the caller as a
            // BribeRoException, not as a failed result.
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                throw new BribeRoException(GlobalisationHelper.LocaliseString("BRIBERO_URL_NOT_SET"));
            }

            try
            {
                // Reset on every attempt, including retries, so it reflects only the last answer.
                IsLoginRejected = false;
                // The password is URL-encoded so characters such as '&' or '=' cannot split the
                // query. The base URL goes through AddSlashToUrlIfNotExist before 'bribero' is
                // appended.
                string loginUrl = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +
                                  "bribero?client=webauthor&password=" +
                                  UrlHelper.UrlEncode(ConfigurationProfile.WOAdminPassword);

                // The authentication object, both false flags, the localised BRIBERO_STATUS text
                // and statusCallback are handed to HttpService unchanged.
                HttpResult loginResult = await HttpService.GetHttpResponseAsync(
                    Ixvetia.Shared.Helper.HTTPMethod.GET,
                    loginUrl, new DefaultHttpAuthentification(), false, false, GlobalisationHelper.LocaliseString("BRIBERO_STATUS"),
                    statusCallback);
                if (loginResult.Succeeded)
                {
                    // A reachable servlet that answers with an empty body counts as a rejected
                    // login and is not retried.
                    if (string.IsNullOrEmpty(loginResult.Message))
                    {
                        IsLoginRejected = true;
                        return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"));
                    }
                    try
                    {
                        // ParseLoginResponse throws on malformed XML, a missing SYN_CS element or
                        // a missing session_id attribute. Those cases go to the catch below and
                        // leave IsLoginRejected false.
                        sessionId = ParseLoginResponse(loginResult.Message);
                        if (string.IsNullOrEmpty(sessionId))
                        {
                            sessionId = null;
                        }
                        // Only an empty session_id value triggers a retry. With retries 2 there
                        // are at most three requests, separated by Timeout milliseconds each.
                        if (string.IsNullOrEmpty(sessionId) && retries > 0)
                        {
                            // trying one more time
                            Thread.Sleep(Timeout);
                            return await LoginAsync(retries - 1, statusCallback);
                        }

                        // Retries are used up and the session id is still empty, so the login is
                        // treated as rejected.
                        if (string.IsNullOrEmpty(sessionId))
                        {
                            IsLoginRejected = true;
                            return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"));
                        }

                        // On success the session id is the payload; PublishApplication and
                        // ReloadApplication read it back from Data as a string.
                        return new HttpResult(true, sessionId);
                    }
                    catch (Exception ex)
                    {
                        // Appends the inner exception's message after ' - ' when there is one;
                        // otherwise nothing is added.
                        string innerInfo = ex.InnerException == null
                            ? ""
                            : (" - " + ex.InnerException.Message);
                        return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED") + " - " + GlobalisationHelper.LocaliseString("BRIBERO_AUTH_RESPONSE_INVALID") + ": " + ex.Message + innerInfo);
                    }
                }

                // A failed transport result from HttpService is passed back unchanged, with
                // IsLoginRejected still false.
                return loginResult;
            }
            catch (Exception ex)
            {
                // Catches exceptions from building the URL or from HttpService. The returned
                // message ends with the stack trace after ' ST:'.
                string innerInfo = ex.InnerException == null
                   ? ""
                   : (" - " + ex.InnerException.Message);
                innerInfo = innerInfo + " ST:\n " + ex.StackTrace;
                // The failure text starts with the literal 'y', followed by the localised
                // auth-failed text, the exception message and the inner details.
                return new HttpResult(false, "y" + GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED") + " - " + ex.Message + innerInfo);
            }
        }

        /// <summary>
        /// Logs in to the bribero servlet and returns the session id.
        /// </summary>
        /// <returns></returns>
        public HttpResult Login(int retries, Action<string, bool> statusCallback = null)
        {
            // Blocking counterpart of LoginAsync with the same URL, retry and IsLoginRejected
            // rules; TestIsOnline calls it with one retry.
            string sessionId = null;
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                throw new BribeRoException(GlobalisationHelper.LocaliseString("BRIBERO_URL_NOT_SET"));
            }

            try
            {
                IsLoginRejected = false;
                string loginUrl = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +
                                  "bribero?client=webauthor&password=" +
                                  UrlHelper.UrlEncode(ConfigurationProfile.WOAdminPassword);

                // Blocks the calling thread for the whole request, and a retry below adds Timeout
                // milliseconds of sleep on top.
                HttpResult loginResult = HttpService.GetHttpResponse(
                    Ixvetia.Shared.Helper.HTTPMethod.GET,
                    loginUrl, new DefaultHttpAuthentification(), false, false, GlobalisationHelper.LocaliseString("BRIBERO_STATUS"),
                    statusCallback);
                // Only a successful transport result is inspected; anything else goes straight to
                // the return below.
                if (loginResult.Succeeded)
                {
                    if (string.IsNullOrEmpty(loginResult.Message))
                    {
                        IsLoginRejected = true;
                        return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"));
                    }
                    try
                    {
                        // A parse exception is caught below and becomes a failed result without
                        // retrying.
                        sessionId = ParseLoginResponse(loginResult.Message);
                        if (string.IsNullOrEmpty(sessionId))
                        {
                            sessionId = null;
                        }
                        if (string.IsNullOrEmpty(sessionId) && retries > 0)
                        {
                            // trying one more time
                            Thread.Sleep(Timeout);
                            // The recursion passes statusCallback along, so the caller keeps
                            // getting status during the retry.
                            return Login(retries - 1, statusCallback);
                        }

                        if (string.IsNullOrEmpty(sessionId))
                        {
                            IsLoginRejected = true;
                            return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"));
                        }

                        return new HttpResult(true, sessionId);
                    }
                    catch (Exception ex)
                    {
                        string innerInfo = ex.InnerException == null
                            ? ""
                            : (" - " + ex.InnerException.Message);
                        return new HttpResult(false,
                            GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED") + " - " +
                            GlobalisationHelper.LocaliseString("BRIBERO_AUTH_RESPONSE_INVALID") + ": " + ex.Message + innerInfo);
                    }
                }

                return loginResult;
            }
            catch (Exception ex)
            {
                string innerInfo = ex.InnerException == null
                   ? ""
                   : (" - " + ex.InnerException.Message);
                innerInfo = innerInfo + " ST:\n " + ex.StackTrace;
                // As in LoginAsync, the message carries the 'y' prefix and the stack trace.
                return new HttpResult(false, "y" + GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED") + " - " + ex.Message + innerInfo);
            }
        }

        /// <summary>
        /// Parses the session id from the login response and returns it.
        /// </summary>
        /// <param name="responseText">The BribeRo response string.</param>
        /// <returns>The session id.</returns>
        /// <exception cref="BribeRoException">Invalid login Response from the BribeRo.</exception>
        private static string ParseLoginResponse(string responseText)
        {
            // Deserialize response
            //<SYN_CS session_id="in-1454541484-32144-27633" server_id="" server_version="9.3.016 B104098 141115 C"/>
            var doc = new System.Xml.XmlDocument();
            // LoadXml throws XmlException on text that is not well-formed XML; both login methods
            // catch it.
            doc.LoadXml(responseText);
            // '//SYN_CS' has no namespace prefix, so it matches a SYN_CS element in no namespace
            // at any depth.
            string xPath = "//SYN_CS";
            var node = doc.SelectSingleNode(xPath);
            if (node == null)
            {
                throw new BribeRoException(
                    string.Format("{0} - {1}",
                        GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"),
                        GlobalisationHelper.LocaliseString("BRIBERO_AUTH_RESPONSE_INVALID")));
            }
            // A missing session_id attribute is an error. A session_id that is present but empty
            // returns an empty string, which the login methods treat as retryable.
            if (node.Attributes.GetNamedItem("session_id") == null)
            {
                throw new BribeRoException(
                    string.Format("{0} - {1}",
                        GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"),
                        GlobalisationHelper.LocaliseString("BRIBERO_AUTH_SESSIONID_INVALID")));
            }

            return node.Attributes.GetNamedItem("session_id").Value;
        }

        /// <summary>
        /// Parses the response for the RELOAD command.
        /// Returns true if there is no error and the word "RESOURCES" is present.
        /// </summary>
        /// <param name="responseText">The BribeRo response string.</param>
        /// <returns>Is reload succeeded.</returns>
        private static bool ParseReloadResponse(string responseText)
        {
            // Deserialize response
//<?xml version="1.0" encoding="UTF-8"?>
//<RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" 
//     xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" 
//     xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd">
//  <META>
//    <STATUS level="FATAL">
//      <description code="501"/>
//      <diagnostics>Illegal request: session_id parameter required</diagnostics>
//    </STATUS>
//  </META>
//</RES>

//<?xml version="1.0" encoding="UTF-8"?>
//<RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" 
//        xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" 
//        xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd">
//    <RESOURCES>
//        <RESOURCE id="...">
//        </RESOURCE>
//    </RESOURCES>
//</RES>
            var doc = new System.Xml.XmlDocument();
            // Malformed text throws here. ReloadApplication checks for an empty body first;
            // PublishApplication relies on its catch block.
            doc.LoadXml(responseText);
            // check if error occured
            string xPath = "//*[local-name()='RES']/*[local-name()='META']";
            // local-name() matching ignores the default namespace the servlet puts on RES and its
            // children.
            var node = doc.SelectSingleNode(xPath);
            if (node != null)
            {
                // Only the first STATUS under META is examined.
                xPath = "//*[local-name()='RES']/*[local-name()='META']/*[local-name()='STATUS']";
                node = doc.SelectSingleNode(xPath);
                if (node != null && node.Attributes.GetNamedItem("level") != null)
                {
                    // The level is compared upper-cased, so 'fatal' or 'Error' also count as
                    // failure. Any other level falls through to the RESOURCES check.
                    if (node.Attributes.GetNamedItem("level").Value.ToUpper() == "ERROR" ||
                        node.Attributes.GetNamedItem("level").Value.ToUpper() == "FATAL")
                    {
                        return false;
                    }
                }
            }

            // Success requires a RESOURCES element directly under RES. A response with neither an
            // error status nor RESOURCES returns false.
            xPath = "//*[local-name()='RES']/*[local-name()='RESOURCES']";
            node = doc.SelectSingleNode(xPath);
            if (node != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses the RELOADs project list response.
        /// </summary>
        /// <param name="responseText">The BribeRo response text.</param>
        /// <returns>The projects.</returns>
        private static string[] ParseLoadProjektListResponse(string responseText)
        {
// response example
//<?xml version="1.0" encoding="UTF-8"?>
//<RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" 
//        xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" 
//        xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd">
//    <RESOURCES><RESOURCE id="TOTALURLIMPORTTEST"/><RESOURCE id="WEBAUTHORSAMPLE"/></RESOURCES>
//</RES>


            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(responseText);
            // The responses carry a default namespace, so elements are matched by local name.
            const string xPath = "//*[local-name()='RES']/*[local-name()='RESOURCES']/*[local-name()='RESOURCE']";
            var nodes = doc.SelectNodes(xPath);
            // No RESOURCE elements gives null, not an empty array; LoadProjectList reports that as
            // 'no projects'.
            if (nodes.Count == 0)
            {
                return null;
            }

            // The array is sized from the node count and filled in document order: two RESOURCE
            // elements with ids A and B give {"A", "B"}.
            var projects = new string[nodes.Count];
            int i = 0;
            foreach (System.Xml.XmlNode node in nodes)
            {
                // A single RESOURCE without an id discards the whole list.
                if (node.Attributes.GetNamedItem("id") == null)
                {
                    return null;
                }
                projects[i] = node.Attributes.GetNamedItem("id").Value;
                i++;
            }

            return projects;
        }

        /// <summary>
        /// Reads the error message from the reload application response.
        /// </summary>
        /// <param name="responseText"></param>
        private static string GetPublishingErrorMessage(string responseText)
        {
            var doc = new System.Xml.XmlDocument();
            // Malformed XML throws here. In PublishApplication that exception is caught by the
            // surrounding catch block.
            doc.LoadXml(responseText);
            // Takes the first description element that has a code attribute and lies below
            // RES/META/STATUS.
            const string xPath = "//*[local-name()='RES']/*[local-name()='META']/*[local-name()='STATUS']/*[local-name()='description'][@code]";
            var node = doc.SelectSingleNode(xPath);
            if (node == null)
            {
                // The full response is logged so the unparsed text is kept, and a fixed English
                // fallback is returned instead of throwing.
                _Logger.Error("WebOffice returned an not parsable error message while publishing:\n\n" + responseText);
                return "Error description code can't be read! ";
            }
            if (node.Attributes.GetNamedItem("code") == null)
            {
                _Logger.Error("WebOffice returned an not parsable error message (description code missing) while publishing:\n\n" + responseText);
                return "Error description code can't be read! ";
            }

            // Example: description code '501' gives the text BribeRoErrorCodes.GetText returns for
            // it, or '501' itself when that text is empty.
            string errortCode = node.Attributes.GetNamedItem("code").Value;
            // Codes that BribeRoErrorCodes does not know are shown as the raw code.
            string message = BribeRoErrorCodes.GetText(errortCode);
            if (string.IsNullOrEmpty(message))
            {
                message = errortCode;
            }
            return message;
        }

        /// <summary>
        /// Shows the WebOffice BribeRo html page in the standard web browser for a system check.
        /// </summary>
        /// <returns>True if the page was opened.</returns>
        public bool ShowBribeRoInBrowser()
        {
            // If the URL fails the syntax check, nothing is opened and the method returns false.
            if (!UrlHelper.CheckUrlSyntax(ConfigurationProfile.WOUrl))
            {
                return false;
            }

            // Uses the same base and encoded password as the login URL, plus action=open and a
            // language parameter taken from the profile's language code through
            // GlobalisationHelper.
            string url = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +
                "bribero?client=webauthor&action=open&password=" +
                UrlHelper.UrlEncode(ConfigurationProfile.WOAdminPassword) + "&language=" + Ixvetia.Globalisation.Helper.GlobalisationHelper.GetLanguageFromCode(ConfigurationProfile?.Language);
            // Opening the page is left to UrlHelper.OpenURL; true only means the call was made.
            UrlHelper.OpenURL(url);
            return true;
        }

        /// <summary>
        /// Loads the list of project resources.
        /// </summary>
        /// <returns>The http response.</returns>
        public async Task<HttpResult> LoadProjectList(string sessionId, Action<string, bool> statusCallback = null)
        {
            // As in the login methods, a missing URL is thrown, not returned as a failed result.
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                throw new BribeRoException(GlobalisationHelper.LocaliseString("BRIBERO_URL_NOT_SET"));
            }

            // The whole pipe-separated request is URL-encoded into the single query parameter, so
            // the pipes and '=' signs reach the servlet as one value. With session id S it reads
            // request_id=1|serveraction=GET_RESOURCES|session_id=S|type=PROJECT before encoding.
            string loadUrl = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +   "bribero?query=" + UrlHelper.UrlEncode(string.Format("request_id=1|serveraction=GET_RESOURCES|session_id={0}|type=PROJECT", sessionId));

            HttpResult loadResult = await HttpService.GetHttpResponseAsync(HTTPMethod.GET, loadUrl, new DefaultHttpAuthentification(), false, false,
                               GlobalisationHelper.LocaliseString("BRIBERO_LOAD_PROJECTS_STATUS"),
                               statusCallback);
            if (loadResult.Succeeded)
            {
                // An empty body is a failure even though the HTTP call itself succeeded.
                if (string.IsNullOrEmpty(loadResult.Message))
                {
                    return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_LOAD_PROJECTS_FAILED"));
                }
                try
                {
                    string[] projects = ParseLoadProjektListResponse(loadResult.Message);
                    // Null covers two cases: no RESOURCE elements, or a RESOURCE without an id.
                    if (projects == null)
                    {
                        return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_LOAD_PROJECTS_FAILED_NO_PROJECTS"));
                    }
                    if (statusCallback != null)
                    {
                        // After a successful parse, reports completion with the error flag false.
                        statusCallback(string.Format("{0} {1}",
                            GlobalisationHelper.LocaliseString("BRIBERO_LOAD_PROJECTS_STATUS"),
                            GlobalisationHelper.LocaliseString("BRIBERO_OK")), false);
                    }

                    // The id array is the payload; PublishApplication reads it back from Data as
                    // string[].
                    return new HttpResult(true, projects);
                }
                catch (Exception)
                {
                    // Parse exceptions, such as malformed XML, are reported with the same 'no
                    // projects' text.
                    return new HttpResult(false, GlobalisationHelper.LocaliseString("BRIBERO_LOAD_PROJECTS_FAILED_NO_PROJECTS"));
                }
            }

            // Transport failures are returned unchanged to the caller.
            return loadResult;
        }

        /// <summary>
        /// Reloads a project and publishes the application.
        /// </summary>
        /// <param name="projectId">The project WebOffice-Id, if null or empty reloads the complete application.</param>
        /// <param name="statusCallback">A lambda function updating the BribeRo process status.</param>
        /// <returns>The http request response string.</returns>
        public async Task<HttpResult> PublishApplication(string projectId, Action<string, bool> statusCallback = null)
        {
            // Throws BribeRoException to the caller before any request when no URL is configured.
            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                throw new BribeRoException(GlobalisationHelper.LocaliseString("BRIBERO_URL_NOT_SET"));
            }

            // retrieve the session id (login)
            HttpResult result = await LoginAsync(LOGIN_RETRIES, (msg, error) =>
            {
                // Only error messages from the login step reach statusCallback. With LOGIN_RETRIES
                // at 2, the login may send up to three requests.
                if (error)
                {
                    statusCallback?.Invoke(msg, error);
                }
            });

            if (result.Succeeded)
            {
                // A successful login carries the session id as a string in Data.
                string sessionId = result.Data as string;

                // reads the project ids
                // <RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd"><RESOURCES><RESOURCE id="TOTALURLIMPORTTEST"/><RESOURCE id="WEBAUTHORSAMPLE"/></RESOURCES></RES>
                HttpResult getProjectsResult = await LoadProjectList(sessionId, statusCallback);

                // The project list is fetched only to choose the message when the reload fails. If
                // it cannot be loaded, publishing stops without sending the reload request.
                if (getProjectsResult.Succeeded)
                {
                    string[] projects = getProjectsResult.Data as string[];

                    // try to reload the project using the session id
                    string reloadUrl = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +
                                   "bribero?query=" + UrlHelper.UrlEncode("request_id=1|serveraction=GET_RESOURCES|session_id=" + sessionId + "|subaction=reload|type=PROJECT|id=" + projectId);

                    //<?xml version="1.0" encoding="UTF-8"?>
                    //<RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd">
                    //    <META>
                    //        <STATUS level="FATAL">
                    //            <description code="501"/>
                    //            <diagnostics>Illegal request: session_id parameter required</diagnostics>
                    //        </STATUS>
                    //    </META>
                    //</RES>

                    HttpResult reloadResult = await HttpService.GetHttpResponseAsync(HTTPMethod.GET, reloadUrl, new DefaultHttpAuthentification(), false,
                            false, string.Format("{0} ({1})", GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"), projectId),
                            statusCallback, Configuration.HttpTimeoutPublishMs);

                    // The reload request used the session id, the projectId and the publish
                    // timeout from Configuration. Only a transport success is parsed below.
                    if (reloadResult.Succeeded)
                    {
                        if (string.IsNullOrEmpty(reloadResult.Message))
                        {
                            // An empty body is reported here. ParseReloadResponse then throws on
                            // the empty text, so the catch block sends a second error message and
                            // returns the failure.
                            if (statusCallback != null)
                            {
                                statusCallback(
                                    string.Format("{0} ({1}) {2}",
                                        GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"),
                                        projectId,
                                        GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_FAILED_RESPONSENULL")), true);
                            }
                        }


                        try
                        {
                            if (!ParseReloadResponse(reloadResult.Message))
                            {
                                // The projectId is compared with each listed id by Equals. A null
                                // projectId matches no id and takes the 'project not found'
                                // branch.
                                if (statusCallback != null &&
                                    CollectionHelper.IsEmpty(projects.Where(p => p.Equals(projectId))))
                                {
                                    statusCallback(
                                        string.Format("{0} ({1}) {2}",
                                        GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"),
                                        projectId,
                                        GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_PROJECT_FAILED_PROJECT_NOT_FOUND")), true);
                                }
                                else if (statusCallback != null)
                                {
                                    // Only this branch adds the servlet's error text, read by
                                    // GetPublishingErrorMessage, to the callback message.
                                    statusCallback(string.Format("{0} ({1}) {2} {3}",
                                       GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"),
                                       projectId,
                                       GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_FAILED"),
                                       GetPublishingErrorMessage(reloadResult.Message)), true);
                                }

                                // The returned message is the text from GetPublishingErrorMessage
                                // alone, without the localised prefix and projectId that the
                                // callback gets.
                                return new HttpResult(false, GetPublishingErrorMessage(reloadResult.Message));
                            }

                            // everything is fine
                            if (statusCallback != null)
                            {
                                statusCallback(
                                    string.Format("{0} ({1}) {2}",
                                        GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"),
                                        projectId,
                                        GlobalisationHelper.LocaliseString("BRIBERO_OK")), false);
                            }
                            // Success carries no payload; the OK message has already gone to the
                            // callback.
                            return new HttpResult(true, null);
                        }
                        catch (Exception ex)
                        {
                            // Failure messages here and below follow '<status text> (<projectId>)
                            // <code: ><detail>'. The code prefix is the login result's
                            // ResponseStatusCode when it has a value.
                            string rspex = string.Format("{0} ({1}) {2}",
                                GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"),
                                projectId, string.Format("{0}{1}",
                                (result.ResponseStatusCode.HasValue ? (result.ResponseStatusCode.ToString() + ": ") : ""),
                                ex.Message));
                            if (statusCallback != null)
                            {
                                statusCallback(rspex, true);
                            }
                            return new HttpResult(false, rspex);
                        }
                    }

                    // Fehler
                    string rspF = string.Format("{0} ({1}) {2}",
                        GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"), projectId,
                        string.Format("{0}{1}", (result.ResponseStatusCode.HasValue ? (result.ResponseStatusCode.ToString() + ": ") : ""), reloadResult.Message));
                    // Reload transport failure: the detail is reloadResult.Message.
                    if (statusCallback != null)
                    {
                        statusCallback(rspF, true);
                    }
                    return new HttpResult(false, rspF);
                }
                // Project list failure: the detail is the message from LoadProjectList, for
                // example the 'no projects' text.
                string rspGetProjectsResult = string.Format("{0} ({1}) {2}",
                                              GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"), projectId,
                                              string.Format("{0}{1}", (result.ResponseStatusCode.HasValue ? (result.ResponseStatusCode.ToString() + ": ") : ""), getProjectsResult.Message));
                if (statusCallback != null)
                {
                    statusCallback(rspGetProjectsResult, true);
                }
                return new HttpResult(false, rspGetProjectsResult);
            }

            // Fehler
            string rspResult = string.Format("{0} ({1}) {2}",
                               GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS"), projectId,
                               string.Format("{0}{1}", (result.ResponseStatusCode.HasValue ? (result.ResponseStatusCode.ToString() + ": ") : ""), result.Message));
            // Login failure: the detail is the login's message, such as the auth-failed text.
            if (statusCallback != null)
            {
                statusCallback(rspResult, true);
            }
            return new HttpResult(false, rspResult);
        }

        /// <summary>
        /// Reloads the complete application.
        /// </summary>
        /// <param name="statusCallback">A lambda function updating the BribeRo process status.</param>
        /// <returns>The http request response string.</returns>
        public async Task<HttpResult> ReloadApplication(Action<string, bool> statusCallback = null)
        {
            // retrieve the session id (login)
            HttpResult resultWithSessionId = await LoginAsync(LOGIN_RETRIES, (msg, error) =>
            {
                // Login progress is filtered to errors as in PublishApplication. Without a WOUrl,
                // LoginAsync throws BribeRoException, which reaches the caller because this method
                // has no URL check of its own.
                if (error)
                {
                    statusCallback?.Invoke(msg, error);
                }
            });

            if (resultWithSessionId.Succeeded)
            {
                // Session id from the successful login; it goes into the reload query without
                // checking the project list.
                string sessionId = resultWithSessionId.Data as string;

                // try to reload the application using the session id
                string reloadUrl = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl) +
                        "bribero?query=" + UrlHelper.UrlEncode("request_id=1|serveraction=GET_RESOURCES|session_id=" + sessionId + "|subaction=reload|type=APPLICATION");

                //<?xml version="1.0" encoding="UTF-8"?>
                //<RES xmlns="http://schema.arbortext.com/SynergyTransactionResult/1.0" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" version="1.0" xsi:schemaLocation="http://schema.arbortext.com/SynergyTransactionResult/1.0 ../../schema/SynergyTransactionResult_v1.0.xsd">
                //    <META>
                //        <STATUS level="FATAL">
                //            <description code="501"/>
                //            <diagnostics>Illegal request: session_id parameter required</diagnostics>
                //        </STATUS>
                //    </META>
                //</RES>

                HttpResult reloadResult = await HttpService.GetHttpResponseAsync(HTTPMethod.GET, reloadUrl,
                                                 new DefaultHttpAuthentification(), false, false,
                                                 GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"),
                                                 (msg, error) =>
                                                 {
                                                     // Reload progress is filtered the same way. The
                                                     // final OK or failure message is sent separately
                                                     // below.
                                                     if (error)
                                                     {
                                                         statusCallback?.Invoke(msg, error);
                                                     }
                                                 },
                                                 Configuration.HttpTimeoutPublishMs);

                // Only a transport success is parsed; other outcomes go to the failure message
                // after this block.
                if (reloadResult.Succeeded)
                {
                    try
                    {
                        // Testing for an empty body first keeps ParseReloadResponse from throwing
                        // on empty text. An empty body and a negative parse both report the
                        // localised auth-failed text.
                        if (string.IsNullOrEmpty(reloadResult.Message) || !ParseReloadResponse(reloadResult.Message))
                        {
                            string rspR = string.Format("{0} {1}",
                                GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"),
                                GlobalisationHelper.LocaliseString("BRIBERO_AUTH_FAILED"));
                            if (statusCallback != null)
                            {
                                statusCallback(rspR, true);
                            }
                            return new HttpResult(false, rspR);
                        }
                        // everything is fine
                        string rspR2 = string.Format("{0} {1}",
                                           GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"),
                                           GlobalisationHelper.LocaliseString("BRIBERO_OK"));
                        if (statusCallback != null)
                        {
                            // Only the success path reports with the error flag false.
                            statusCallback(rspR2, false);
                        }
                        return new HttpResult(true, null);
                    }
                    catch (Exception ex)
                    {
                        // Built from the login's optional status code, its Succeeded flag and the
                        // exception. With no status code and a parse error, the detail reads
                        // 'True: ' followed by the exception message.
                        string rspCatch = string.Format("{0} {1}",
                                          GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"), string.Format("{0}{1}: {2}",
                                                (resultWithSessionId.ResponseStatusCode.HasValue ? (resultWithSessionId.ResponseStatusCode.ToString() + ": ") : ""), resultWithSessionId.Succeeded, ex.Message));
                        if (statusCallback != null)
                        {
                            statusCallback(rspCatch, true);
                        }
                        return new HttpResult(false, rspCatch);
                    }
                }

                // Fehler
                string rspF = string.Format("{0} {1}",
                              GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"),
                    string.Format("{0}{1}", (resultWithSessionId.ResponseStatusCode.HasValue ? (resultWithSessionId.ResponseStatusCode.ToString() + ": ") : ""), resultWithSessionId.Succeeded));
                // Built from the login's optional status code and Succeeded flag; the reload's own
                // message is not included.
                if (statusCallback != null)
                {
                    statusCallback(rspF, true);
                }
                return new HttpResult(false, rspF);
            }

            // Fehler
            string rspResult = string.Format("{0} {1}", GlobalisationHelper.LocaliseString("BRIBERO_RELOAD_STATUS"), resultWithSessionId.Message);
            // Login failure: the login result's message follows the localised reload status text.
            if (statusCallback != null)
            {
                statusCallback(rspResult, true);
            }
            return new HttpResult(false, rspResult);
        }

        /// <summary>
        /// Creates a URL to display a service.
        /// </summary>
        /// <param name="serviceUrl">Service url</param>
        /// <param name="serverUrl">Server url</param>
        /// <param name="serviceUser">Service user</param>
        /// <param name="servicePassword">Service password</param>
        /// <returns></returns>
        public string GetPreviewUrl(string serviceUrl, string serverUrl, string serviceUser, string servicePassword)
        {
            // validate parameter
            if (string.IsNullOrEmpty(serviceUrl))
            {
                // An empty serviceUrl or WOUrl gives an empty string rather than an exception.
                return "";
            }

            if (string.IsNullOrEmpty(ConfigurationProfile.WOUrl))
            {
                return "";
            }

            // The preview page path is appended to this base.
            string url = UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl);

            // url format: http://server:port/rest/services/
            serverUrl = UrlHelper.AddSlashToUrlIfNotExist(serverUrl) + "rest/services";

            // plain service url
            url = url + "pub/admin_pages/jsapi_service_preview.jsp?service=" + UrlHelper.UrlEncode(serviceUrl) + "&server=" + (UrlHelper.UrlEncode(serverUrl));

            // if needed add credentials
            if (!string.IsNullOrEmpty(serviceUser) || !string.IsNullOrEmpty(servicePassword))
            {
                // add credentials
                string timestamp = TimeHelper.ToUnixTimestampMs(DateTime.Now).ToString();
                // Both parts carry the same millisecond timestamp: user u, password p and
                // timestamp T give 'u:username@T&p:password@T'.
                string credentialUrl = serviceUser + ":username@" + timestamp + "&" + servicePassword + ":password@" + timestamp;
                CFacade facade = new CFacade();

                // The credential string goes through facade.EP with WO_ADMIN and false, and that
                // result is URL-encoded for the query.
                string credentialEncode = UrlHelper.UrlEncode(facade.EP(credentialUrl, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false));

                url = url + "&credentials=" + credentialEncode;
            }

            // Without a user and password, the URL ends after the encoded server parameter.
            return url;
        }

        /// <summary>
        /// Static and shared by every instance; only GetPublishingErrorMessage writes to it, to
        /// record publishing responses it cannot parse.
        /// </summary>
        private static log4net.ILog _Logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter(typeof(BribeRoService));
    }
}
