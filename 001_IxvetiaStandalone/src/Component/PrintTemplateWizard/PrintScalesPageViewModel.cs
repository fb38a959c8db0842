/*
 * Shows the wizard state's print templates and lets the user tick a scale option on every template
 * at once. Each IsAll property reads true only when every template has that flag, and setting it
 * assigns the value only to the templates that differ. The default print scale list is taken from
 * the first PrintTemplatePageViewModel among the wizard's pages. UpdatePage raises change
 * notifications for the template list and every aggregate so bound controls re-read them. The
 * aggregate setters raise no notification of their own.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    public class PrintScalesPageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
    {
        /// <summary>
        /// Returns the wizard state's own collection, so edits to its items act on the shared
        /// wizard state seen by the other pages.
        /// </summary>
        public ObservableCollection<PrintTemplate> PrintTemplates
        {
            get { return WizardState.PrintTemplates; }
        }

        public ObservableCollection<string> DefaultPrintScales
        {
            get
            {
                // FirstOrDefault gives null when the wizard has no PrintTemplatePageViewModel
                // page, and the member access then throws a NullReferenceException, so such a page
                // must be present before this is read.
                return
                    Wizard.Pages.OfType<PrintTemplatePageViewModel>()
                        .FirstOrDefault()
                        .DefaultPrintScales;
            }
        }

        /// <summary>
        /// The property is write-only. A template gets the value only if its own DefaultPrintScales
        /// contains it; a template whose list lacks the value keeps its earlier selection. ToList
        /// is needed because ForEach is a List method.
        /// </summary>
        public string SelectedDefaultPrintScale
        {
            set { PrintTemplates.ToList().ForEach(p => { if (p.DefaultPrintScales.Contains(value)) p.SelectedDefaultPrintScale = value; }); }
        }

        public bool IsAllCurrentScale
        {
            // All returns true for an empty collection, so with no templates every IsAll property
            // reads true.
            get { return PrintTemplates.All(e => e.IsCurrentScale); }
            // Only templates whose flag differs are assigned. For example, with flags true, false,
            // true, setting true changes just the second template, after which the getter reads
            // true.
            set { PrintTemplates.Where(x => x.IsCurrentScale != value).ToList().ForEach(p => p.IsCurrentScale = value); }
        }

        /// <summary>
        /// The same read-all and write-differing pattern repeats for every flag below. A new scale
        /// flag needs its own property here and a matching line in UpdateCheckAll.
        /// </summary>
        public bool IsAllCurrentExtent
        {
            get { return PrintTemplates.All(e => e.IsCurrentExtent); }
            set { PrintTemplates.Where(x => x.IsCurrentExtent != value).ToList().ForEach(p => p.IsCurrentExtent = value); }
        }

        public bool IsAllFreeScale
        {
            get { return PrintTemplates.All(e => e.IsFreeScale); }
            set { PrintTemplates.Where(x => x.IsFreeScale != value).ToList().ForEach(p => p.IsFreeScale = value); }
        }

        public bool IsAll250
        {
            get { return PrintTemplates.All(e => e.Is250); }
            set { PrintTemplates.Where(x => x.Is250 != value).ToList().ForEach(p => p.Is250 = value); }
        }

        public bool IsAll500
        {
            get { return PrintTemplates.All(e => e.Is500); }
            set { PrintTemplates.Where(x => x.Is500 != value).ToList().ForEach(p => p.Is500 = value); }
        }

        public bool IsAll1000
        {
            get { return PrintTemplates.All(e => e.Is1000); }
            set { PrintTemplates.Where(x => x.Is1000 != value).ToList().ForEach(p => p.Is1000 = value); }
        }

        public bool IsAll2000
        {
            get { return PrintTemplates.All(e => e.Is2000); }
            set { PrintTemplates.Where(x => x.Is2000 != value).ToList().ForEach(p => p.Is2000 = value); }
        }

        public bool IsAll5000
        {
            get { return PrintTemplates.All(e => e.Is5000); }
            set { PrintTemplates.Where(x => x.Is5000 != value).ToList().ForEach(p => p.Is5000 = value); }
        }

        public bool IsAll10000
        {
            get { return PrintTemplates.All(e => e.Is10000); }
            set { PrintTemplates.Where(x => x.Is10000 != value).ToList().ForEach(p => p.Is10000 = value); }
        }

        public bool IsAll25000
        {
            get { return PrintTemplates.All(e => e.Is25000); }
            set { PrintTemplates.Where(x => x.Is25000 != value).ToList().ForEach(p => p.Is25000 = value); }
        }

        public bool IsAll50000
        {
            get { return PrintTemplates.All(e => e.Is50000); }
            set { PrintTemplates.Where(x => x.Is50000 != value).ToList().ForEach(p => p.Is50000 = value); }
        }

        public bool IsAll100000
        {
            get { return PrintTemplates.All(e => e.Is100000); }
            set { PrintTemplates.Where(x => x.Is100000 != value).ToList().ForEach(p => p.Is100000 = value); }
        }

        public bool IsAll250000
        {
            get { return PrintTemplates.All(e => e.Is250000); }
            set { PrintTemplates.Where(x => x.Is250000 != value).ToList().ForEach(p => p.Is250000 = value); }
        }

        public bool IsAll500000
        {
            get { return PrintTemplates.All(e => e.Is500000); }
            set { PrintTemplates.Where(x => x.Is500000 != value).ToList().ForEach(p => p.Is500000 = value); }
        }

        public bool IsAll1000000
        {
            get { return PrintTemplates.All(e => e.Is1000000); }
            set { PrintTemplates.Where(x => x.Is1000000 != value).ToList().ForEach(p => p.Is1000000 = value); }
        }

        public bool IsAll2500000
        {
            get { return PrintTemplates.All(e => e.Is2500000); }
            set { PrintTemplates.Where(x => x.Is2500000 != value).ToList().ForEach(p => p.Is2500000 = value); }
        }

        public bool IsAll5000000
        {
            get { return PrintTemplates.All(e => e.Is5000000); }
            set { PrintTemplates.Where(x => x.Is5000000 != value).ToList().ForEach(p => p.Is5000000 = value); }
        }

        public bool IsAll7500000
        {
            get { return PrintTemplates.All(e => e.Is7500000); }
            set { PrintTemplates.Where(x => x.Is7500000 != value).ToList().ForEach(p => p.Is7500000 = value); }
        }

        public bool IsAll10000000
        {
            get { return PrintTemplates.All(e => e.Is10000000); }
            set { PrintTemplates.Where(x => x.Is10000000 != value).ToList().ForEach(p => p.Is10000000 = value); }
        }

        public override string PageName
        {
            get
            {
                // The page title is looked up by localisation key with no format arguments.
                return GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES", null);
            }
        }

        public override bool IsNextPageAllowed()
        {
            // There is no check on this page, so the user can always move on, even with no scale
            // ticked.
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            // The page keeps its selections across wizard reopenings, so there is nothing to
            // reset.
            return true;
        }

        /// <summary>
        /// This is left empty because, with validity always true, there is no state to rebuild.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
        }

        /// <summary>
        /// The template list is notified first, then the aggregates recomputed from it, and then
        /// the base page update runs.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => PrintTemplates);
            UpdateCheckAll();

            base.UpdatePage();
        }

        /// <summary>
        /// This must name every IsAll property. One left out keeps showing its old check state
        /// after the templates change. It also notifies DefaultPrintScales, whose getter needs a
        /// PrintTemplatePageViewModel among the wizard's pages. The order of the calls here does
        /// not matter.
        /// </summary>
        private void UpdateCheckAll()
        {
            NotifyOfPropertyChange(() => DefaultPrintScales);
            NotifyOfPropertyChange(() => IsAllCurrentScale);
            NotifyOfPropertyChange(() => IsAllFreeScale);
            NotifyOfPropertyChange(() => IsAllCurrentExtent);
            NotifyOfPropertyChange(() => IsAll250);
            NotifyOfPropertyChange(() => IsAll500);
            NotifyOfPropertyChange(() => IsAll1000);
            NotifyOfPropertyChange(() => IsAll2000);
            NotifyOfPropertyChange(() => IsAll5000);
            NotifyOfPropertyChange(() => IsAll10000);
            NotifyOfPropertyChange(() => IsAll25000);
            NotifyOfPropertyChange(() => IsAll50000);
            NotifyOfPropertyChange(() => IsAll100000);
            NotifyOfPropertyChange(() => IsAll250000);
            NotifyOfPropertyChange(() => IsAll500000);
            NotifyOfPropertyChange(() => IsAll1000000);
            NotifyOfPropertyChange(() => IsAll2500000);
            NotifyOfPropertyChange(() => IsAll5000000);
            NotifyOfPropertyChange(() => IsAll7500000);
            NotifyOfPropertyChange(() => IsAll10000000);
        }
    }
}
