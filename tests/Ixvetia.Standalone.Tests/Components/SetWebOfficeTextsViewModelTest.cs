using System.Linq;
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
    }
}
