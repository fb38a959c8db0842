/*
 * Final wizard page that shows the summary chapters collected in the wizard state. UpdatePage
 * copies those chapters, ordered by key, into an observable collection for binding and refreshes
 * each one. SummaryString joins the same chapters into one line. The page offers Finish but never
 * Next, and it never counts as still valid after the wizard closes.
 */
using Caliburn.Micro;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public class WizardSummaryViewModel<T,C> : WizardPageViewModel<T,C> 
        where T :WizardViewModel<C>
        where C: WizardState
    {
        readonly ObservableCollection<SummaryChapter> summaryChapters = new ObservableCollection<SummaryChapter>();

        public ObservableCollection<SummaryChapter> SummaryChapters => summaryChapters;

        public override string PageName => GlobalisationHelper.LocaliseString("wizard.summarize");

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {

        }

        public override void UpdatePage()
        {
            if (Wizard == null)
            {
                return;
            }

            // This locks the same object SummaryString locks on, so the copy and the string each
            // see the chapter set at one moment.
            lock(Wizard.State.SummaryChapters)
            {
                SummaryChapters.Clear();
                Wizard.State.SummaryChapters.OrderBy(c=>c.Key)
                    .Select(c => c.Value).ToList()
                    .ForEach(c => SummaryChapters.Add(c));

                SummaryChapters.ToList().ForEach(c => { c?.UpdateChapter(); });
            }


            base.UpdatePage();
        }

        public string SummaryString
        {
            get
            {
                lock (Wizard.State.SummaryChapters)
                {
                    // Chapters keyed "a" and "b" give "chapterA / chapterB". Null chapters are
                    // skipped here, although UpdatePage still adds them to its collection.
                    return string.Join(" / ", Wizard.State.SummaryChapters.OrderBy(c => c.Key).Where( c=> c.Value!=null)
                        .Select(c => $"{c.Value?.ChapterString}"));

                }
            }


        }

        public override bool IsFinishVisible()
        {
            return true;
        }

        public override bool IsNextPageAllowed()
        {
            return false;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override bool CanCancel()
        {
            // Cancelling defers to the last previous page; if there is no previous page,
            // cancelling is allowed.
            return (Wizard.PreviousPages.LastOrDefault() == null || Wizard.PreviousPages.LastOrDefault().CanCancel());
        }
    }
}
