using System.Collections.Generic;
using Ixvetia.Standalone.Shared.Controls.FilterTextBox;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: the filter box hands the typed text to its subscribers, who do the filtering.
    /// </summary>
    [TestFixture]
    public class FilterTextBoxViewModelTest
    {
        [Test]
        public void TypedAndClearedTextReachTheSubscribersRestoredTextDoesNot()
        {
            var box = new FilterTextBoxViewModel(() => "Filter");
            var texts = new List<string>();
            box.FilterTextChanged += (sender, e) => texts.Add(e.FilterText);

            box.FilterText = "roads";
            box.SetFilterTextWithoutUpdate("restored");
            box.ClearText();

            Assert.That(texts, Is.EqualTo(new[] { "roads", "" }));
            Assert.That(box.IsTextBoxFocused, Is.True);
        }
    }
}
