/*
 * Lets the user pick a map service from the user-management database for the staging cleanup, and
 * choose the cleanup type. On first open it loads the service names in the background. Then, on
 * the UI thread, it fills the shared wizard state's Services, drops a selection that is no longer
 * listed, subscribes to the state's PropertyChanged event and rebuilds ServicesFiltered. Later
 * edits to FilterText re-run the filter through that event, and a selection hidden by the filter
 * is cleared and pushed to the wizard and the summary. The radio-button properties read and write
 * UserManagementCleanUpType in the same state, and UpdatePage forces the complete clean when the
 * selection is not a REST service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    public class SelectUserManagementMapServiceViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>, UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_MAPSERVICE");

        /// <summary>
        /// Setting true selects the complete clean. Setting false leaves the type alone, because
        /// the other radio button's setter makes that change, but either way the page is marked as
        /// changed.
        /// </summary>
        public bool IsRadioButtonCleanCompleteChecked
        {
            get => Wizard.State.UserManagementCleanUpType == UserManagementCleanUpType.CleanComplete;
            set
            {
                if (value)
                {
                    Wizard.State.UserManagementCleanUpType = UserManagementCleanUpType.CleanComplete;
                }
                
                HasChanges = true;
            }
        }

        public bool IsRadioButtonTestLayerAndCleanChecked
        {
            get => Wizard.State.UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean;
            set
            {
                if (value)
                {
                    Wizard.State.UserManagementCleanUpType = UserManagementCleanUpType.TestLayerAndClean;
                }
                HasChanges = true;
            }
        }
        
        /// <summary>
        /// True only when a service is selected and its lower-cased name starts with "rest". A null
        /// selection gives false, so with nothing selected UpdatePage falls back to the complete
        /// clean.
        /// </summary>
        public bool IsEsriService => Wizard.State.SelectedService?.ToLower().StartsWith("rest") ?? false;

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            BackgroundOperation((state, isWizardActive) =>
            {
                var lWizard = (UserManagementStagingCleanUpWizardViewModel)Wizard;
                // Item1 of the adapter result is a keyed collection, and only its keys, the
                // service names, are kept.
                var lServicesUmDb = new UserManagementProjectAdapter().GetServiceOrHostnames(lWizard.UserManagementService, lWizard.ConfigurationProfile, false).Item1.Select(a => a.Key).ToList();

                Execute.BeginOnUIThread(() =>
                {
                    state.Services.Clear();
                    lServicesUmDb.ForEach(s => state.Services.Add(s));

                    // A selection carried over from an earlier run that the database no longer
                    // lists is cleared, so the wizard cannot continue with it.
                    if (!state.Services.Contains(state.SelectedService))
                    {
                        state.SelectedService = null;
                    }
                    
                    Wizard.State.PropertyChanged += State_PropertyChanged;

                    UpdateFilter();
                });
            });
        }

        private void UpdateSummaryChapter()
        {
            Wizard.SetSummaryValue(this, "USERMANAGMENT_CLEANUP_SELECT_MAPSERVICE", "USERMANAGMENT_CLEANUP_SUMMARY_NAME", this.Wizard.State.SelectedService, true, true, true);
        }

        /// <summary>
        /// Non-REST services only get the complete clean, so that choice is forced before both
        /// radio buttons and IsEsriService are re-read by the view.
        /// </summary>
        public override void UpdatePage()
        {
            if (!IsEsriService)
            {
                IsRadioButtonCleanCompleteChecked = true;
            }
            
            NotifyOfPropertyChange(() => IsRadioButtonCleanCompleteChecked);
            NotifyOfPropertyChange(() => IsRadioButtonTestLayerAndCleanChecked);
            NotifyOfPropertyChange(() => IsEsriService);
            base.UpdatePage();
        }

        public void SelectedServiceChanged()
        {
            HasChanges = true;
            Wizard.UpdateWizard();
            UpdateSummaryChapter();
        }

        private void State_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (String.Equals(e.PropertyName, "FilterText"))
            {
                UpdateFilter();
            }
        }

        /// <summary>
        /// Updates ServicesFiltered in place rather than rebuilding it. It first removes entries
        /// that have left Services or no longer contain the filter text (case-insensitive), then
        /// appends matching Services entries not yet listed. With Services [Alpha, RestBeta] and
        /// filter "rest", Alpha is removed and RestBeta is kept or added.
        /// </summary>
        public void UpdateFilter()
        {
            Wizard.State.ServicesFiltered.Where(s => !Wizard.State.Services.Contains(s) 
                                                         || (!string.IsNullOrEmpty(Wizard.State.FilterText) && s?.ToLower().Contains(Wizard.State.FilterText?.ToLower()) != true)).ToList().ForEach(s =>
                                                {
                                                    Wizard.State.ServicesFiltered.Remove(s);
                                                });
            Wizard.State.Services.Where(s => !Wizard.State.ServicesFiltered.Contains(s) && (string.IsNullOrEmpty(Wizard.State.FilterText) || (s?.ToLower().Contains(Wizard.State.FilterText?.ToLower()) == true))).ToList().ForEach(s =>
            {
                Wizard.State.ServicesFiltered.Add(s);
            });
                
            // If the filter hid the selected service, the selection is cleared and
            // SelectedServiceChanged updates the wizard and the summary, which also blocks Next.
            if (!Wizard.State.ServicesFiltered.Contains(Wizard.State.SelectedService))
            {
                Wizard.State.SelectedService = null;
                SelectedServiceChanged();
            }
        }

        public override bool IsNextPageAllowed()
        {
            return !CollectionHelper.IsEmpty(Wizard.State.Services) && !String.IsNullOrEmpty(Wizard.State.SelectedService);
        }

        /// <summary>
        /// The page stays valid only if Next is allowed and a fresh query returns as many names as
        /// are cached, with at least one of them among the cached names.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            var lWizard = (UserManagementStagingCleanUpWizardViewModel)Wizard;
            var lServicesUmDb = new UserManagementProjectAdapter().GetServiceOrHostnames(lWizard.UserManagementService, lWizard.ConfigurationProfile, false).Item1.Select(a => a.Key).ToList();
            var lIsCachedServicesValid = lServicesUmDb.Count == Wizard.State.Services.Count && lServicesUmDb.Any(s => Wizard.State.Services.Contains(s));
            return IsNextPageAllowed() && lIsCachedServicesValid;
        }
    }
}
