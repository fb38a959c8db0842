/*
 * Resolves error codes to display text from two sources: a built-in table of server messages and a
 * language XML file read from the configured project path. GetTextDynamic loads the XML once into
 * a shared static document and returns the jsxtext attribute of the record whose jsxid equals the
 * code. If no document could be loaded, it falls back to GetText, which builds the dictionary on
 * first use. Both caches are static fields filled lazily, with no locking around the null checks.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.XmlModel.Helper;

namespace Ixvetia.WebOffice
{
    public class BribeRoErrorCodes
    {

        #region Properties

        /// <summary>
        /// Relative path appended to profile.WOProjectPath by Path.Combine, so its leading segments
        /// step up four directories from the project path.
        /// </summary>
        private const string ERROR_CODE_XML_FILE = @"..\..\..\..\client_workspace\JSXAPPS\bribero\jss\language_bribero.xml";

        private static ILog _Logger = new DefaultLoggerAdapter<BribeRoErrorCodes>();

        /// <summary>
        /// Stays null until LoadTextFile reads a non-empty file, so every GetTextDynamic call
        /// retries loading while the file is missing.
        /// </summary>
        private static XmlDocument _XmlTexts = null;

        /// <summary>
        /// Null means the table has not been built yet; LoadTexts assigns it once on the first
        /// GetText call.
        /// </summary>
        private static Dictionary<string, string> _DictTexts = null;

        #endregion

        #region Member-Functions


        /// <summary>
        /// Unknown codes return the placeholder "Errorcode undefined: X" instead of throwing.
        /// </summary>
        internal static string GetText(string code)
        {
            // Load texts if not already done
            if (_DictTexts == null)
            {
                LoadTexts();
            }

            // get text for code
            if (!_DictTexts.ContainsKey(code))
            {
                return string.Format("Errorcode undefined: {0}", code);
            }
            return _DictTexts[code];

        }

        internal static string GetTextDynamic(ConfigurationProfile profile, string code)
        {
            try
            {
                if (_XmlTexts == null)
                {
                    // Loading is tried only while nothing is cached; a missing file leaves
                    // _XmlTexts null and leads to the fallback below.
                    LoadTextFile(Path.Combine(profile.WOProjectPath, ERROR_CODE_XML_FILE));
                }

                if (_XmlTexts == null)
                {
                    return GetText(code);
                }

                // Matches record elements under data/locale at any depth; when several share the
                // jsxid, only the first is used.
                var nodes = NodeHelper.EvaluateXPath(_XmlTexts.DocumentElement, string.Format("//data/locale/record[@jsxid='{0}']", code));
                var node = nodes.FirstOrDefault();
                if (node == null)
                {
                    return string.Format("Errorcode undefined: {0}", code);
                }

                // A record without jsxtext yields "Errorcode not found", which differs from the
                // "undefined" text used for a missing record.
                if (node.Attributes.GetNamedItem("jsxtext") == null)
                {
                    return string.Format("Errorcode not found: {0}", code);
                }

               return node.Attributes.GetNamedItem("jsxtext").Value;
            }
            catch (Exception ex)
            {
                // Any failure, including a load error from LoadTextFile, is rethrown as
                // BribeRoException carrying only the inner message.
                throw new BribeRoException(
                    string.Format(
                        "GetTextDynamic(): Can not retrieve bribero error codes: {0}",
                        ex.Message));
            }
        }

        private static void LoadTexts()
        {
            // Dictionary.Add throws on a repeated key, so each code may appear only once in this
            // list.
            _DictTexts = new Dictionary<string, string>();

            // Add Messages
            // -- Fatal Server ERRORCODES --
            _DictTexts.Add(@"SERVER.FATAL.NO_PROJECT_CONFIG", @"The project could not be found.");

            _DictTexts.Add(@"SERVER.ERROR.DEFAULT", @"An unknown error occured.");

            _DictTexts.Add(@"SERVER.FATAL.XSD_CHANGED", @"The configuration data model has been changed - changing the configuration data model is forbidden. Please reset to original version (available on installation media)!");

            _DictTexts.Add(@"SERVER.FATAL.LICENSE_NO_VALID_FILE", @"The license file could not be read. The application can not be started. Please contact JalsaTix (keycode@support.example) or call JalsaTix Support Hotline to obtain a valid license!");

            _DictTexts.Add(@"SERVER.FATAL.PROJECT_UNAVAILABLE", @"The project is not available.");

            _DictTexts.Add(@"SERVER.FATAL.INVALID_PROJECT_CONFIG", @"The project could not be validated.");
            
            _DictTexts.Add(@"SERVER.FATAL.INVALID_SERVER_CONTEXT", @"A server context to the mandatory map service could not be retrieved.");

            // -- Information --
            _DictTexts.Add(@"SERVER.ERROR.SESSION_EXPIRED", @"Your session has expired. If you want to continue working please restart your project again.");

            _DictTexts.Add(@"SERVER.FATAL.COM_UTILITY_NOT_FOUND", @"The library AGSCOMUtility.dll has not been installed on the map server.");

            _DictTexts.Add(@"SERVER.FATAL.DCOM_ACCESS", @"A server connection to the machine could not be established. The DCOM authentication may have failed. Please check the domain, the username and the password.");

            _DictTexts.Add(@"SERVER.FATAL.MISSING_MAP_SERVICE", @"The service is not available.");

            _DictTexts.Add(@"SERVER.ERROR.DCOM_SERVER", @"The DCOM request to the machine failed.");

            _DictTexts.Add(@"SERVER.ERROR.DCOM_REJECT", @"The DCOM request has been rejected. The server may be overloaded. Please retry later.");

            _DictTexts.Add(@"SERVER.FATAL.LICENSE_PRODUCT_LEVEL_NOT_ALLOWED", @"The license is not valid. The project cannot be started.");

            _DictTexts.Add(@"SERVER.ERROR.INCONSISTENT_MAP_SERVICE", @"The needed server resources are currently not available - function disabled!");

            _DictTexts.Add(@"SERVER.FATAL.LICENSE_NO_PRODUCT_LEVEL", @"The license file contains neither a valid WebOffice nor a valid QueryCenter license. The application can not be started. Please contact JalsaTix (keycode@support.example) or call BRALEMEX Support Hotline to obtain a valid license!");

        }

        private static void LoadTextFile(string fileName)
        {
            try
            {
                // A missing file is not treated as an error: the method returns with _XmlTexts
                // unchanged, and the caller uses the built-in table.
                if (!File.Exists(fileName))
                {
                    return;
                }

                using (Stream fileStream = File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    if (fileStream != null)
                    {
                        // Assigned before Load runs, so a parse failure leaves a half-built
                        // document until the catch clears it.
                        _XmlTexts = new XmlDocument();
                        XmlReader reader = XmlReader.Create(fileStream);
                        _XmlTexts.Load(reader);
                        reader.Close();
                    }

                }

                // A document that serializes to an empty string counts as unreadable. It is logged
                // and cleared so the caller falls back.
                if (string.IsNullOrEmpty(_XmlTexts.OuterXml.ToString()))
                {
                    _Logger.Error(string.Format("Could not read server file with text resources: {0}", fileName));
                    _XmlTexts = null;
                }
            }
            catch (Exception ex)
            {
                // Clearing allows a later call to retry. GetTextDynamic wraps this exception
                // again, so its message reads "GetTextDynamic(): ... LoadTextFile(): ... <original
                // message>".
                _XmlTexts = null;
                throw new BribeRoException(
                    string.Format(
                        "LoadTextFile(): Can not load bribero error codes: {0}",
                        ex.Message));
            }
        }

        #endregion

    }
}
