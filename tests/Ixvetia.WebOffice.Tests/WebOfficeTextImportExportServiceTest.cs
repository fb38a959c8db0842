using System;
using System.IO;
using System.Linq;
using Ixvetia.Shared.NotificationService;
using Ixvetia.WebOffice.Model;
using Moq;
using NUnit.Framework;

namespace Ixvetia.WebOffice.Tests
{
    /// <summary>
    /// The WebOffice text editor: the language files of the three clients and their user files,
    /// placed where the service looks for them below the project folder.
    /// </summary>
    [TestFixture]
    public class WebOfficeTextImportExportServiceTest
    {
        private readonly WebOfficeTextImportExportService _service = new WebOfficeTextImportExportService();
        private string _root;
        private string _projects;

        [SetUp]
        public void CreateFiles()
        {
            _root = Path.Combine(Path.GetTempPath(), "ixvetia-texts-" + Guid.NewGuid());
            _projects = Path.Combine(_root, "a", "b", "c", "d");
            foreach (var client in new[] { TextClientType.Core, TextClientType.HTML, TextClientType.Flex })
            {
                Write(_service.GetTextPath(_projects, "de", client),
                    "<data><locale key=\"de\"><record jsxid=\"GUI.SAVE\" jsxtext=\"Speichern\"/><record jsxid=\"GUI.DIRECTION\" jsxtext=\"ltr\"/></locale></data>");
                Write(_service.GetTextPath(_projects, "user", client), client == TextClientType.Core
                    ? "<data><locale key=\"de\"><record jsxid=\"GUI.SAVE\" jsxtext=\"Sichern\"/></locale></data>"
                    : "<data/>");
            }
        }

        [TearDown]
        public void DeleteFiles() => Directory.Delete(_root, true);

        /// <summary>
        /// The service builds Windows paths (backslashes). Under Mono the existence check takes such
        /// a path as one name while the XML reader resolves it, so the file stands at both places
        /// there; saving writes to the path as it is.
        /// </summary>
        private static void Write(string path, string xml)
        {
            foreach (var p in new[] { path, Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)) }.Distinct())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(p));
                File.WriteAllText(p, xml);
            }
        }

        private string UserFile(TextClientType client) => File.ReadAllText(_service.GetTextPath(_projects, "user", client));

        [Test]
        public void LoadMergesTheClientsWithTheUserTextsAndSaveWritesOnlyChangedTexts()
        {
            var entry = _service.LoadTexts(_projects, "de").Single();

            Assert.AreEqual("GUI.SAVE", entry.Id);
            Assert.AreEqual("Sichern", entry.CustomTextCore);
            Assert.IsTrue(entry.IsChangedCore);
            Assert.AreEqual("Speichern", entry.CustomTextHtml);
            Assert.IsFalse(entry.IsChangedFlex);

            entry.CustomTextHtml = "Ablegen";
            var notifications = new Mock<INotificationService>();
            _service.SaveTexts(notifications.Object, _projects, "de", new[] { entry }.ToList());

            notifications.VerifyNoOtherCalls();
            StringAssert.Contains("jsxid=\"GUI.SAVE\" jsxtext=\"Ablegen\"", UserFile(TextClientType.HTML));
            StringAssert.Contains("jsxtext=\"Sichern\"", UserFile(TextClientType.Core));
            StringAssert.DoesNotContain("GUI.SAVE", UserFile(TextClientType.Flex));
        }
    }
}
