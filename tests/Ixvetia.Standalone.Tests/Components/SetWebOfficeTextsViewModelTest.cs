using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.SetWebOfficeTexts;
using Ixvetia.WebOffice.Model;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the WebOffice texts dialog lists a language's client texts, filtered by id, text, client and changed state.
    /// (Loading reads the WebOffice text files by a Windows relative path, which this machine cannot follow.)
    /// </summary>
    [TestFixture]
    public class SetWebOfficeTextsViewModelTest
    {
        [Test]
        public void FiltersShowChangedTextsOfTheChosenClientsAndMatchingIds()
        {
            var dialog = new SetWebOfficeTextsViewModel();
            var title = new WebOfficeTextEntry { Id = "app.title", IsAvailableHtml = true, WebOfficeTextHtml = "Hi" };
            title.CustomTextHtml = "Hello";
            var footer = new WebOfficeTextEntry { Id = "app.footer", IsAvailableHtml = true, WebOfficeTextHtml = "Bye" };
            footer.CustomTextHtml = "Bye";
            var flexOnly = new WebOfficeTextEntry { Id = "flex.footer", IsAvailableFlex = true, WebOfficeTextFlex = "Ciao" };
            flexOnly.CustomTextFlex = "Ciao";
            dialog.WebOfficeTextsSelectedLanguage.Add(title);
            dialog.WebOfficeTextsSelectedLanguage.Add(footer);
            dialog.WebOfficeTextsSelectedLanguage.Add(flexOnly);

            dialog.IsFilterCustom = true;
            Assert.That(dialog.FilteredWebOfficeTextsSelectedLanguage, Is.EqualTo(new[] { title }));

            dialog.IsFilterCustom = false;
            dialog.IsFilterFlex = false;
            dialog.IdFilter = "FOOTER";
            Assert.That(dialog.FilteredWebOfficeTextsSelectedLanguage, Is.EqualTo(new[] { footer }));
        }

        /// <summary>
        /// A language whose text files are missing shows no texts, not those of the language shown before.
        /// </summary>
        [Test]
        public void ALanguageThatCannotBeLoadedShowsNoTextsOfThePreviousLanguage()
        {
            var dialog = new SetWebOfficeTextsViewModel { ConfigurationProfile = new ConfigurationProfile { WOProjectPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) } };
            var title = new WebOfficeTextEntry { Id = "app.title", IsAvailableHtml = true, WebOfficeTextHtml = "Hallo" };
            dialog.WebOfficeTexts.Add("de", new List<WebOfficeTextEntry> { title });
            dialog.SelectedLanguage = Configuration.GetProjectLanguageKey("de");
            Assert.That(dialog.FilteredWebOfficeTextsSelectedLanguage, Is.EqualTo(new[] { title }));

            dialog.SelectedLanguage = Configuration.GetProjectLanguageKey("fr");

            Assert.That(dialog.FilteredWebOfficeTextsSelectedLanguage, Is.Empty);
        }
    }
}
