/*
 * Groups summary items under one chapter title and renders them as a single text line. The title
 * is shown as given or, when IsChapterNameKey is set, looked up as a localisation key.
 * UpdateChapter raises change notifications for the item dictionary and for each item's Value and
 * ItemName, so bound views re-read them.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Caliburn.Micro;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public class SummaryChapter : GlobalisedScreen
    {
        readonly Dictionary<string, SummaryItem> items = new Dictionary<string, SummaryItem>();

        private string _ChapterNameValue = null;
        public string ChapterNameValue
        {
            get => _ChapterNameValue;
            set
            {
                _ChapterNameValue = value;
            }
        }

        private bool _IsChapterNameKey= false;

        [GlobalisationUpdateScreenProperty]
        public string ChapterName => IsChapterNameKey? GlobalisationHelper.LocaliseString(ChapterNameValue) : ChapterNameValue;

        public Dictionary<string, SummaryItem> Items => items;

        public bool IsChapterNameKey
        {
            get => _IsChapterNameKey;
            set
            {
                _IsChapterNameKey = value;
            }
        }

        /// <summary>
        /// Example: chapter "Disk" with items A=1 and B=2 gives "Disk: A: 1  B: 2". Items are
        /// joined with two spaces, and a null item shows as ": ".
        /// </summary>
        public string ChapterString => $"{ChapterName}: {string.Join("  ", Items.Values.Select(c => $"{c?.ItemName}: {c?.Value}"))}";

        public void UpdateChapter()
        {
            NotifyOfPropertyChange(() => Items);
            Items.Values.ToList().ForEach(c => { c.NotifyOfPropertyChange(() => c.Value); });
            Items.Values.ToList().ForEach(c => { c.NotifyOfPropertyChange(() => c.ItemName); });
        }
    }
}
