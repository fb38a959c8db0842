/*
 * Base state shared by a wizard's pages, holding summary chapters keyed by string.
 * WizardSummaryViewModel locks this dictionary and lists its chapters in key order.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Caliburn;
using System.Windows.Controls;
using Caliburn.Micro;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public class WizardState : PropertyChangedBase
    {
        readonly Dictionary<string, SummaryChapter> summaryChapters = new Dictionary<string, SummaryChapter>();

        public Dictionary<string, SummaryChapter> SummaryChapters => summaryChapters;
    }
}
