using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.WebOffice.Model;
using XmlDocument = System.Xml.XmlDocument;

namespace Ixvetia.WebOffice
{
    /// <summary>WebOffice Text Import and Export Service.</summary>
    public class WebOfficeTextImportExportService
    {
        /// <summary>Textfile backend html</summary>
        private const String TEXTFILE_HTML = "client_workspace\\JSXAPPS\\weboffice\\jss\\language_weboffice";

        /// <summary>Textfile backend flex</summary>
        private const String TEXTFILE_FLEX = "client_flexjs\\jss\\language_weboffice";

        /// <summary>Textfile backend core</summary>
        private const String TEXTFILE_CORE = "client_core\\jss\\language_weboffice";

        /// <summary>Textfile prefix</summary>
        private const String TEXTFILE_PREFIX_USER = "user";

        /// <summary>English language code</summary>
        private const String LANG_CODE_ENG = "en";


        /// <summary>Locale entry key</summary>
        private const String XML_LOCALE = "locale";

        /// <summary>Record element</summary>
        private const String XML_RECORD = "record";

        /// <summary>Data element</summary>
        private const String XML_DATA = "data";

        /// <summary>Entry id key</summary>
        private const String XML_ATTRIBUTE_JXID = "jsxid";

        /// <summary>Entry language key</summary>
        private const String XML_ATTRIBUTE_KEY = "key";

        /// <summary>Entry text key</summary>
        private const String XML_ATTRIBUTE_JXTEXT = "jsxtext";

        /// <summary>
        /// Get text path
        /// </summary>
        /// <param name="directoryPath">Directory path to load from</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <param name="clientType">Client type AJAX, FLEX or CORE.</param>
        /// <returns>File path.</returns>
        public String GetTextPath(String directoryPath, String languageCode, TextClientType clientType)
        {
            String temp = "";

            // Core
            if (clientType == TextClientType.Core)
            {
                temp = TEXTFILE_CORE;
            }
            // HTML
            else if (clientType == TextClientType.HTML)
            {
                temp = TEXTFILE_HTML;
            }
            // Flex
            else if (clientType == TextClientType.Flex)
            {
                temp = TEXTFILE_FLEX;
            }
            else
            {
                // Common is a defined client type but has no text file, so it lands here along
                // with any undefined value.
                throw new Exception(string.Format("GetTextPath(): Client type {0} not allowed", clientType));
            }

            // The relative segment climbs four directories above directoryPath before the client
            // folder is appended, e.g. Core with "de" ends in
            // client_core\jss\language_weboffice_de.xml four levels up.
            return Path.Combine(directoryPath, "..\\..\\..\\..", temp + "_" + languageCode + ".xml");
        }

        /// <summary>
        /// Loads the text system into the text entries
        /// </summary>
        /// <param name="directoryPath">Directory path to load from</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <returns>Text entries returned</returns>
        public List<WebOfficeTextEntry> LoadTexts(String directoryPath, String languageCode)
        {
            List<WebOfficeTextEntry> elements = new List<WebOfficeTextEntry>();

            // load user language
            Dictionary<TextClientType, IXmlDocument> userDocumentCache = new Dictionary<TextClientType, IXmlDocument>();
            // All three user files must exist before any language file is read; a missing one
            // throws before any entry is built.
            LoadUserDocument(userDocumentCache, directoryPath, TextClientType.Core);
            LoadUserDocument(userDocumentCache, directoryPath, TextClientType.HTML);
            LoadUserDocument(userDocumentCache, directoryPath, TextClientType.Flex);
            // Load each text element
            new List<TextClientType> {
                // Flex is merged first and HTML last; whichever client first yields an id creates
                // the merged entry, and later clients only fill in their own fields.
                TextClientType.Flex,
                TextClientType.Core,
                TextClientType.HTML,
            }.ForEach((c) =>
            {
                // load current single
                List<WebOfficeTextEntry> list2 = LoadTextsForSingle(userDocumentCache, directoryPath, languageCode, c);
                list2.ForEach((e) =>
                {
                    // find entry with id..
                    WebOfficeTextEntry entry = elements.FirstOrDefault((ie) => string.Equals(ie.Id, e.Id));
                    // create if missing..
                    if (entry == null)
                    {
                        // A new merged entry takes user texts for all three clients at once, so
                        // clients that never list this id keep their user text (or null) instead
                        // of the model's default.
                        entry = new WebOfficeTextEntry
                        {
                            Id = e.Id,
                            CustomTextCore = GetUserText(userDocumentCache[TextClientType.Core], e.Id, languageCode),
                            CustomTextFlex = GetUserText(userDocumentCache[TextClientType.Flex], e.Id, languageCode),
                            CustomTextHtml = GetUserText(userDocumentCache[TextClientType.HTML], e.Id, languageCode)
                        };
                        elements.Add(entry);
                    }
                    // CORE
                    if (c == TextClientType.Core)
                    {
                        entry.WebOfficeTextCore = e.WebOfficeTextCore;
                        // An empty or missing user text falls back to the default, so an unchanged
                        // text compares equal and is not saved as an override.
                        entry.CustomTextCore = string.IsNullOrEmpty(e.CustomTextCore) ? e.WebOfficeTextCore : e.CustomTextCore;
                        entry.IsAvailableCore = e.IsAvailableCore;
                    }

                    // HTML
                    if (c == TextClientType.HTML)
                    {
                        // The single-client loader always stores the default text in
                        // WebOfficeTextCore, whatever the client, so it is read from there for
                        // HTML and Flex too.
                        entry.WebOfficeTextHtml = e.WebOfficeTextCore;
                        entry.CustomTextHtml = string.IsNullOrEmpty(e.CustomTextHtml) ? e.WebOfficeTextCore : e.CustomTextHtml;
                        entry.IsAvailableHtml = e.IsAvailableHtml;
                    }

                    // FLEX
                    if (c == TextClientType.Flex)
                    {
                        entry.WebOfficeTextFlex = e.WebOfficeTextCore;
                        entry.CustomTextFlex = string.IsNullOrEmpty(e.CustomTextFlex) ? e.WebOfficeTextCore : e.CustomTextFlex;
                        entry.IsAvailableFlex = e.IsAvailableFlex;
                    }
                });
            });

            // sort
            return elements.OrderBy((e) => e.Id).ToList();
        }

        /// <summary>
        /// Loads the user documents
        /// </summary>
        /// <param name="userDocumentCache">user document cache</param>
        /// <param name="directoryPath">Directory path to load from</param>
        /// <param name="clientType">Client type AJAX, FLEX or CORE.</param>
        private void LoadUserDocument(Dictionary<TextClientType, IXmlDocument> userDocumentCache, String directoryPath, TextClientType clientType)
        {
            // get path
            String pathUser = GetTextPath(directoryPath, TEXTFILE_PREFIX_USER, clientType);

            // check if load action is allowed
            // user language file found
            if (!File.Exists(pathUser))
                throw new GuiException(String.Format(GlobalisationHelper.LocaliseString("FILE_NOT_FOUND"), pathUser));

            // load user xml
            IXmlDocument userDocument = new XmlDocument().WrapXmlDocument();
            userDocument.Load(pathUser);
            userDocumentCache[clientType] = userDocument;
        }

        /// <summary>
        /// Loads the text system into the text entries for single client
        /// </summary>
        /// <param name="userDocumentCache">user document cache</param>
        /// <param name="directoryPath">Directory path to load from</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <param name="clientType">Client type AJAX, FLEX or CORE.</param>
        /// <returns>Text entries returned</returns>
        private List<WebOfficeTextEntry> LoadTextsForSingle(Dictionary<TextClientType, IXmlDocument> userDocumentCache, String directoryPath, String languageCode, TextClientType clientType)
        {
            List<WebOfficeTextEntry> elements = new List<WebOfficeTextEntry>();

            // get path
            String path = GetTextPath(directoryPath, languageCode, clientType);

            // check if load action is allowed
            // languagecode file found
            if (!File.Exists(path))
                throw new GuiException(String.Format(GlobalisationHelper.LocaliseString("FILE_NOT_FOUND"), path));

            // load templates
            IXmlDocument document = new XmlDocument().WrapXmlDocument();
            document.Load(path);

            // read
            IList<IXmlElement> entries = document.EvaluateXPath("//" + XML_LOCALE + "/" + XML_RECORD, null);
            foreach (IXmlElement entrie in entries)
            {
                // Records without an id or a text are skipped silently.
                if (entrie.HasAttribute(XML_ATTRIBUTE_JXID) && entrie.HasAttribute(XML_ATTRIBUTE_JXTEXT))
                {
                    String id = entrie.GetAttribute(XML_ATTRIBUTE_JXID);
                    // GUI.DIRECTION is never offered for editing, so it is never saved or deleted
                    // either.
                    if (new String[] { "GUI.DIRECTION" }.Contains(id))
                        continue;
                    String woText = entrie.GetAttribute(XML_ATTRIBUTE_JXTEXT);
                    // user text
                    String customText = GetUserText(userDocumentCache[clientType], id, languageCode);

                    // add
                    WebOfficeTextEntry element = new WebOfficeTextEntry
                    {
                        Id = id,
                        WebOfficeTextCore = woText
                    };
                    if (clientType == TextClientType.Core)
                    {
                        element.IsAvailableCore = true;
                        element.CustomTextCore = customText;
                    }

                    if (clientType == TextClientType.Flex)
                    {
                        element.IsAvailableFlex = true;
                        element.CustomTextFlex = customText;
                    }


                    if (clientType == TextClientType.HTML)
                    {
                        element.IsAvailableHtml = true;
                        element.CustomTextHtml = customText;
                    }
                    elements.Add(element);
                }
            }

            return elements;
        }

        /// <summary>
        /// Save the language/text system containing the text entries
        /// </summary>
        /// <param name="notificationservice">Notification Service</param>
        /// <param name="directoryPath">Directory path to load from</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <param name="entries">Text entries containing the text elements to save.</param>
        public void SaveTexts(INotificationService notificationservice, String directoryPath, String languageCode, List<WebOfficeTextEntry> entries)
        {
            // nothing to save
            if (entries.Count == 0)
                return;

            // save each language file
            new List<TextClientType> {
                TextClientType.Flex,
                TextClientType.Core,
                TextClientType.HTML,
            }.ForEach((c) =>
            {
                // Each client file is saved on its own; a failure is shown to the user and the
                // remaining clients are still processed.
                try
                {
                    // path
                    String pathUser = GetTextPath(directoryPath, TEXTFILE_PREFIX_USER, c);

                    // check if save action is allowed
                    // user language file found
                    if (!File.Exists(pathUser))
                        throw new GuiException(String.Format(GlobalisationHelper.LocaliseString("FILE_NOT_FOUND"), pathUser));

                    // load user document
                    IXmlDocument documentUser = new XmlDocument().WrapXmlDocument();
                    documentUser.Load(pathUser);

                    // go
                    entries.ForEach((e) =>
                    {
                        // customText
                        String customText = "";
                        // Common or any other client type leaves customText empty and unchanged,
                        // which deletes the user record.
                        bool changed = false;
                        if (c == TextClientType.Flex)
                        {
                            customText = e.CustomTextFlex;
                            // A Flex or Core text still flagged as inherited is treated as
                            // unchanged and its user record removed, even if it differs from the
                            // default.
                            changed = e.IsChangedFlex && !e.IsFlexInheritedNotUsedIfNotAvailable;
                        }
                        if (c == TextClientType.Core)
                        {
                            customText = e.CustomTextCore;
                            changed = e.IsChangedCore && !e.IsCoreInheritedNotUsedIfNotAvailable;
                        }
                        if (c == TextClientType.HTML)
                        {
                            customText = e.CustomTextHtml;
                            changed = e.IsChangedHtml;
                        }

                        // reset element
                        if (customText == null)
                        {
                            DeleteUserElement(documentUser, e.Id, languageCode);
                        }
                        // text not changed
                        else if (!changed)
                        {
                            // no usertext
                            DeleteUserElement(documentUser, e.Id, languageCode);
                        }
                        // set element
                        else
                        {
                            // set text
                            SetText(documentUser, e.Id, pathUser, languageCode, customText);
                        }
                    });

                    // save
                    FileHelper.TrySetFileNotReadOnly(pathUser);
                    // Write access is checked after clearing read-only so a locked file is
                    // reported with a localised message rather than a raw save error.
                    if (!FileHelper.CheckFileAccessWrite(pathUser))
                        throw new GuiException("{0} {1}", String.Format(GlobalisationHelper.LocaliseString("FILE_NO_WRITEACCESS"), pathUser));
                    documentUser.Save(pathUser);
                }
                catch (Exception ex)
                {
                    notificationservice.ShowNotificationByException(NotificationType.Error, ex, false, false);
                }
            });
        }

        /// <summary>
        /// Sets the text of an entry
        /// </summary>
        /// <param name="document">Document containing all the items</param>
        /// <param name="id">Element id</param>
        /// <param name="path">File path</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <param name="customText">Custom element text</param>
        private void SetText(IXmlDocument document, String id, String path, String languageCode, String customText)
        {
            // get entry
            IXmlElement element = GetUserElement(document, id, languageCode);
            // A missing record is appended under the language locale, which is created under data
            // if needed.
            if (element == null)
            {
                // get languagecode element
                IXmlElement languageCodeElement = GetUserLangElement(document, languageCode);
                // Null here means the file has no data element, so there is nowhere to create the
                // locale.
                if (languageCodeElement == null)
                    throw new GuiException("User language element is null: " + path + " for language " + languageCode);

                // create element
                element = document.CreateElement(XML_RECORD);

                // add new element
                languageCodeElement.AddChildElement(element);
            }

            // set attribute (type identifier)
            element.SetAttribute(XML_ATTRIBUTE_JXID, id);
            // set text
            element.SetAttribute(XML_ATTRIBUTE_JXTEXT, customText);
        }

        /// <summary>
        /// Returns the user text
        /// </summary>
        /// <param name="userDocument">user document containing the user language</param>
        /// <param name="id">id to find</param>
        /// <param name="languageCode">Language Code like "fr", "de" or "user"</param>
        /// <returns>The user text.</returns>
        private String GetUserText(IXmlDocument userDocument, String id, String languageCode)
        {
            IXmlElement element = GetUserElement(userDocument, id, languageCode);
            if (element == null)
                return null;

            // has attribute
            if (!element.HasAttribute(XML_ATTRIBUTE_JXTEXT))
                return null;

            // get text
            return element.GetAttribute(XML_ATTRIBUTE_JXTEXT);
        }

        /// <summary>
        /// Returns an entry for update
        /// </summary>
        /// <param name="xmlText">Document</param>
        /// <param name="id">Element id</param>
        /// <param name="language">language code</param>
        /// <returns>Element if found otherwise null.</returns>
        private IXmlElement GetUserElement(IXmlDocument xmlText, String id, String language)
        {
            // get languagecode element
            IXmlElement languageCodeElement = GetUserLangElement(xmlText, language);
            if (languageCodeElement == null)
            {
                return null;
            }
            return languageCodeElement.EvaluateXPathSingleElement("./" + XML_RECORD + "[@" + XML_ATTRIBUTE_JXID + "=" + ToXPathLiteral(id) + "]");
        }

        /// <summary>
        /// Returns and creates the user language element if they does not exist
        /// </summary>
        /// <param name="xmlText">Document</param>
        /// <param name="language">language code</param>
        /// <returns>Element if found otherwise null.</returns>
        private IXmlElement GetUserLangElement(IXmlDocument xmlText, String language)
        {
            // backup table element
            IXmlElement result;
            // English is matched either by key "en" or by a locale that has no key at all; the
            // first such locale in document order wins.
            if (!String.Equals(language, LANG_CODE_ENG))
            {
                result = xmlText.EvaluateXPathSingleElement("//" + XML_DATA + "/" + XML_LOCALE + "[@" + XML_ATTRIBUTE_KEY + "=" + ToXPathLiteral(language) + "]");
            }
            else
            {
                result = null;
                IList<IXmlElement> locales = xmlText.EvaluateXPath("//" + XML_DATA + "/" + XML_LOCALE, null);
                foreach (IXmlElement locale in locales)
                {
                    if (locale.HasAttribute(XML_ATTRIBUTE_KEY))
                        if (!String.Equals(locale.GetAttribute(XML_ATTRIBUTE_KEY), LANG_CODE_ENG))
                            continue;
                    result = locale;
                    break;
                }
            }

            // create if not exists
            if (result == null)
            {
                // find data element
                IXmlElement dataElement = xmlText.EvaluateXPathSingleElement("//" + XML_DATA);
                // Returns null instead of creating a whole data element, so callers must handle a
                // file without one.
                if (dataElement == null)
                    return null;

                // create
                result = xmlText.CreateElement(XML_LOCALE);
                // A new English locale is written without a key, matching the keyless form the
                // lookup accepts.
                if (!string.Equals(language, LANG_CODE_ENG))
                {
                    result.SetAttribute(XML_ATTRIBUTE_KEY, language);
                }
                dataElement.AddChildElement(result);
            }
            return result;
        }

        /// <summary>
        /// Returns a quoted XPath string literal for the value
        /// </summary>
        /// <param name="value">value to quote</param>
        /// <returns>XPath literal.</returns>
        private static String ToXPathLiteral(String value)
        {
            // Ids are quoted so that apostrophes or quotes cannot break the XPath; e.g. a'b"c
            // becomes concat('a',"'",'b"c').
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Deletes user element
        /// </summary>
        /// <param name="userDocument">Document</param>
        /// <param name="id">Element id</param>
        /// <param name="language">language code</param>
        private void DeleteUserElement(IXmlDocument userDocument, String id, String language)
        {
            // get entry
            IXmlElement element = GetUserElement(userDocument, id, language);
            if (element == null)
                return;

            // remove
            IXmlElement langElement = GetUserLangElement(userDocument, language);
            // The language element is looked up again; it exists here because the record was just
            // found beneath it.
            langElement.RemoveChild(element);
        }
    }
}
