/*
 * Exercises a search result's field list. Move commands reorder the parent result's list and
 * select the moved field. A field's change list reports its creation and settings only while the
 * field is shown.
 */
using System.Linq;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// The identify wizard orders a search result's fields with move commands and lists what a new field adds.
    /// </summary>
    [TestFixture]
    public class SearchResultFieldElementTest
    {
        [Test]
        public void FieldsMoveToTheTopAndDownOneAndTheMovedFieldIsSelected()
        {
            var result = new SearchResultElement();
            // ParentSearchResult is set before each field is added, because the move commands
            // reorder that parent's list.
            var fields = new[] { "A", "B", "C" }.Select(n => new SearchResultFieldElement { Name = n, ParentSearchResult = result }).ToList();
            fields.ForEach(f => result.SearchResultFieldElements.Add(f));

            Assert.That(fields[0].MoveItemUpCommand.CanExecute(null), Is.False);
            // Trace: A,B,C becomes C,A,B after C moves to the top. Moving A down one then gives
            // C,B,A.
            fields[2].MoveItemTopCommand.Execute(null);
            fields[0].MoveItemDownCommand.Execute(null);

            Assert.That(result.SearchResultFieldElements.Select(f => f.Name), Is.EqualTo(new[] { "C", "B", "A" }));
            Assert.That(result.SelectedSearchResultFieldElement, Is.SameAs(fields[0]));
            // A is now last, so its move-to-bottom command cannot run.
            Assert.That(fields[0].MoveItemBottomCommand.CanExecute(null), Is.False);
        }

        [Test]
        public void ANewShownFieldListsItsCreationAndTheSettingsItHasAHiddenOneNothing()
        {
            var shown = new SearchResultFieldElement { Name = "Street", AliasName = "Road", SortMode = "ASC" };
            var hidden = new SearchResultFieldElement { Name = "Id" };
            hidden.IsShowField = false;

            Assert.That(shown.GetChanges(), Is.EqualTo(new[] { "Field created", "Alias: Road", "Sort mode: ASC" }));
            // Hidden field: no creation entry and no settings.
            Assert.That(hidden.GetChanges(), Is.Empty);
        }
    }
}
