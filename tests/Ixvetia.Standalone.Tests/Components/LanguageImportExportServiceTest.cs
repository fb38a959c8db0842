/*
 * Round-trips a translation through the service. Two rows with English targets are exported to a
 * temporary XML file. The file is then imported into another collection whose rows come in a
 * different order, plus one row the file lacks. Each row is built from a mocked resource element
 * that carries a schema path and one German locale child. The assertions show that rows are
 * matched by element and source text, not by position.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;
using Ixvetia.Standalone.Component.TranslateLanguages.Services;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the translations screen exports a language for translators and imports their file back.
    /// </summary>
    [TestFixture]
    public class LanguageImportExportServiceTest
    {
        /// <summary>A resource bundle at the given schema path with one German value.</summary>
        private static DataGridTranslationModel Row(string schemaPath, string german)
        {
            // Only GetAttribute calls with false as the second argument return these values. Any
            // other call on this loose mock returns null.
            var locale = new Mock<IXmlElement>();
            locale.Setup(l => l.GetAttribute("ref-locale", false)).Returns("de");
            locale.Setup(l => l.GetAttribute("value", false)).Returns(german);
            var bundle = new Mock<IXmlElement>();
            bundle.Setup(b => b.Name).Returns("resource");
            bundle.Setup(b => b.ElementSchemaPath).Returns(schemaPath);
            bundle.Setup(b => b.Children).Returns(new List<IXmlElement> { locale.Object });
            return new DataGridTranslationModel { ResourceBundleElement = bundle.Object, SourceLanguage = "de", IsShown = true };
        }

        [Test]
        public void AnExportedLanguageImportsBackIntoTheRowsOfTheSameElementsAndSourceTexts()
        {
            // A fresh GUID name keeps repeated runs apart. The finally block deletes the file even
            // when an assertion fails.
            var path = Path.Combine(Path.GetTempPath(), "translation-" + System.Guid.NewGuid() + ".xml");
            try
            {
                var exported = new List<DataGridTranslationModel> { Row("a/title", "Titel"), Row("a/legend", "Legende") };
                exported[0].TargetValue = "Title";
                exported[1].TargetValue = "Legend";
                var service = new LanguageImportExportService();
                service.ExportLanguage(path, "105", "en", exported);

                var current = new ObservableCollection<DataGridTranslationModel> { Row("a/legend", "Legende"), Row("a/title", "Titel"), Row("b/other", "Anders") };
                // The stale target checks that a row missing from the file ends up empty and does
                // not keep its old value.
                current[2].TargetValue = "stale";

                var imported = service.ImportLanguage(new Mock<INotificationService>().Object, path, "English", "en", current);

                Assert.That(imported, Is.True);
                // The expected order follows current, not the export: Legend, then Title, then an
                // emptied third row.
                Assert.That(current.Select(c => c.TargetValue), Is.EqualTo(new[] { "Legend", "Title", "" }));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
