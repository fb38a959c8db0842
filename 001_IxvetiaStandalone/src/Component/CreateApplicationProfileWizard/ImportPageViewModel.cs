/*
 * Runs the import page of the create-application-profile wizard. When the page first opens, or is
 * no longer valid, it clears the import list held in the shared wizard state and refills it from
 * the registry through the import service. Each check-box change then refreshes the wizard's
 * navigation and rewrites this page's summary entry. Because the list lives in Wizard.State, other
 * pages of the wizard see the same items and check marks.
 */
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.RegistryKey;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class ImportPageViewModel : WizardPageViewModel<WizardViewModel<CreateApplicationProfileWizardState>,
        CreateApplicationProfileWizardState>
    {
        public override string PageName =>
            GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_IMPORT");

        /// <summary>
        /// Settable so another IRegistry can be supplied before the page opens; it is read only
        /// when the list is reloaded.
        /// </summary>
        public IRegistry Registry { get; set; } = new WindowsRegistry();

        public virtual IWebOfficeAuthorRegistryImportService WebOfficeAuthorRegistryImportService { get; set; } =
            new WebOfficeAuthorRegistryImportService();

        public System.Collections.ObjectModel.ObservableCollection<WebOfficeAuthorImportItem>
            WebOfficeAuthorImportItems => Wizard.State.WebOfficeAuthorImportItems;

        /// <summary>
        /// Requires at least one checked item, and no checked item whose name already exists; for
        /// example, one checked item with an existing name gives false until it is unchecked and
        /// another item is checked.
        /// </summary>
        public override bool IsNextPageAllowed() =>
            WebOfficeAuthorImportItems.Any(i => i.IsChecked) &&
            WebOfficeAuthorImportItems.All(i => !i.IsChecked || !i.IsNameAlreadyExisting);

        public override bool IsPageStillValidAfterWizardClosed() => true;

        public bool IsCheckedAll
        {
            get => WebOfficeAuthorImportItems.All(i => i.IsChecked);
            set
            {
                // The incoming value is ignored: if every item is checked, all become unchecked,
                // otherwise all become checked. On an empty list All returns true, so nothing is
                // toggled but the summary is still refreshed.
                var checkedAll = IsCheckedAll;
                WebOfficeAuthorImportItems.ToList().ForEach(i =>
                {
                    i.IsChecked = !checkedAll;
                    i.OnPropertyChanged(nameof(i.IsChecked));
                });

                ItemChanged();
            }
        }

        /// <summary>
        /// Refreshes navigation first, then builds one localised line per checked item from its
        /// Name and ProfileName, joined by newlines; with nothing checked the summary value is an
        /// empty string.
        /// </summary>
        public void ItemChanged()
        {
            Wizard.UpdateWizard();

            Wizard.SetSummaryValue(this, "CREATE_APPLICATIONPROFILE_WIZARD_IMPORT",
                "CREATE_APPLICATIONPROFILE_WIZARD_IMPORT_IMPORT",
                string.Join("\n", WebOfficeAuthorImportItems.Where(i => i.IsChecked).Select(i =>
                    string.Format(GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_IMPORT_ACTION"),
                        i.Name, i.ProfileName))));
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Clearing first keeps a reopened page from adding the registry profiles a second
            // time.
            this.WebOfficeAuthorImportItems.Clear();
            WebOfficeAuthorRegistryImportService.GetAllWebOfficeProfiles(Registry)
                .ForEach(p => this.WebOfficeAuthorImportItems.Add(p));
            ItemChanged();
        }

        public override void UpdatePage()
        {
            // IsCheckedAll is computed from the items, so its binding is told to re-read whenever
            // the page updates.
            NotifyOfPropertyChange(() => IsCheckedAll);

            base.UpdatePage();
        }
    }
}
