/*
 * Moves translations between grid rows and an XML file. Export writes a Translation root tagged
 * with the target language code and one TranslationElement per shown row, holding target and
 * source text, bundle name, element schema path and configuration version. Import checks the root
 * name and language code, clears every target, matches each entry to a row by schema path and
 * source text, then fills still-empty rows whose source equals an unmatched entry's source.
 */
using System.Collections.ObjectModel;
using Ixvetia.Globalisation.Helper;
using System.IO;
using System.Linq;
using System.Xml;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared.XmlAdapter;
using System.Collections.Generic;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Bralemex;
using XmlDocument = System.Xml.XmlDocument;
using XmlElement = System.Xml.XmlElement;


namespace Ixvetia.Standalone.Component.TranslateLanguages.Services
{
    public class LanguageImportExportService
    {

        private static readonly string RootElement = "Translation";
        private static readonly string TargetLanguageAttribute = "target_language";
        private static readonly string TranslationElement = "TranslationElement";
        private static readonly string TargetAttribute = "target";
        private static readonly string SourceAttribute = "source";
        private static readonly string AttributeAttribute = "attribute";
        private static readonly string ElementAttribute = "element";
        private static readonly string VersionAttribute = "version";

        public void ExportLanguage(string path, string projectConfigurationVersion, string selectedTargetLanguageCode, List<DataGridTranslationModel> translations)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml($"<{RootElement}/>");
            doc.DocumentElement.SetAttribute(TargetLanguageAttribute, selectedTargetLanguageCode);
            
            XmlNode lastNode = doc.CreateComment($"Please fill in the value 'destination' which represents the translation of the value 'source' in each line. Import the file into the corresponding " +
                                                                        $"language setting after translation."); 
            doc.DocumentElement.AppendChild(lastNode);

            // Only rows with IsShown set are written; each new element is inserted after the
            // previously written node, so the file keeps the rows' list order after the leading
            // comment.
            translations.Where(t => t.IsShown).ToList().ForEach(translation =>
            {
                XmlElement newNode = doc.CreateElement(TranslationElement);
                doc.DocumentElement.InsertAfter(newNode, lastNode);
                newNode.SetAttribute(TargetAttribute, translation.TargetValue);
                newNode.SetAttribute(SourceAttribute, translation.SourceValue);
                newNode.SetAttribute(AttributeAttribute, translation.ResourceBundleElement?.Name);
                newNode.SetAttribute(ElementAttribute, translation.ResourceBundleElement.ElementSchemaPath);
                newNode.SetAttribute(VersionAttribute, projectConfigurationVersion);
                lastNode = newNode;
            });


            // The document is serialised through the XmlModel wrapper and written over any
            // existing file at path.
            var xmlString = doc.WrapXmlDocument().GetXmlDocumentString();
            File.WriteAllText(path, xmlString);
        }

        public bool ImportLanguage(INotificationService notificationService, string path,
            string selectedTargetLanguage,
            string selectedTargetLanguageCode,
            ObservableCollection<DataGridTranslationModel> currentTranslation)
        {
            // Get document
            var doc = new XmlDocument();
            // With no resolver, external resources that the file refers to, such as a DTD, are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(File.ReadAllText(path));
            var documentElement = doc.DocumentElement;
            // A wrong root name or a target_language that differs from the selected code ends the
            // import with an error notification and false, before any row is touched.
            if (!string.Equals(documentElement.Name, RootElement))
            {
                notificationService.ShowNotificationByMessage(NotificationType.Error,
                    string.Format(
                        GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_IMPORT_LANGUAGE_FAIL_ROOTNAME"),
                        selectedTargetLanguage), false);
                return false;
            }

            if (!string.Equals(documentElement.GetAttribute(TargetLanguageAttribute), selectedTargetLanguageCode))
            {
                notificationService.ShowNotificationByMessage(NotificationType.Error,
                    string.Format(
                        GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_IMPORT_LANGUAGE_FAIL_TARGETLANGUAGE"),
                        selectedTargetLanguage), false);
                return false;
            }

            // All targets are cleared first, so rows absent from the file end up empty and the
            // fallback pass below can recognise unfilled rows by their empty value.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => { currentTranslation.ToList().ForEach(t => t.TargetValue = ""); }, false);

            // Keyed by source text, so when several unmatched entries share a source, the target
            // of the last one wins.
            var missingValues = new Dictionary<string, string>(); // <source, target>

            foreach (var translationElement in NodeHelper.GetChildElementNodeList(documentElement).Where(c=>string.Equals(c.Name,TranslationElement)))
            {
                var target = translationElement.GetAttribute(TargetAttribute);
                var source = translationElement.GetAttribute(SourceAttribute);
                var attribute = translationElement.GetAttribute(AttributeAttribute);
                var elementString = translationElement.GetAttribute(ElementAttribute);

                // Both schema path and source text must match, so an entry whose source differs
                // from the row's current source value goes to the fallback.
                var translation = currentTranslation.FirstOrDefault(c =>
                    string.Equals(c.ResourceBundleElement.ElementSchemaPath, elementString)
                    && string.Equals(source, c.SourceValue));

                if (translation != null)
                {
                    translation.TargetValue = target;
                    // The setter already raises TargetValue's change; it is raised again through
                    // DispatcherHelper, the same route used for clearing.
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        translation.NotifyOfPropertyChange(() => translation.TargetValue);
                    },false);
                }
                else
                {
                    missingValues[source] = target;
                }
            }
            // Example: an unmatched entry with source "Save" and target "Speichern" fills every
            // row whose SourceValue is "Save" and whose target is still empty, while rows matched
            // in the first pass keep their own value.
            missingValues.Keys.ToList().ForEach(k =>
           {
                currentTranslation.Where(c => string.IsNullOrEmpty(c.TargetValue)).Where(c => string.Equals(c.SourceValue, k)).ToList().ForEach(c =>
                {
                    c.TargetValue = missingValues[k];
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        c.NotifyOfPropertyChange(() => c.TargetValue);
                    },false);
                });
            });

            // Returns true once both checks pass, whether or not any entry matched a row.
            return true;
        }
    }
}
