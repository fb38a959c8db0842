/*
 * Handles the portal management screen's commands by acting on the shared PortalsManagerService:
 * it creates, edits, removes, activates and opens portal connections. Each command that changes
 * the list follows the same order. It checks the input, changes the connection objects, calls Save
 * with the injected event aggregator so the change is stored and announced, restores selection or
 * form state, and then runs ResetDialogs. All collaborators arrive by Unity property injection, so
 * they are unset until the container builds the object.
 */
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.PortalWebMaps;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Portal;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Dialogs;
using Unity;

namespace Ixvetia.Standalone.Component.Portal
{
    /// <summary>
    /// The portal management view model.
    /// </summary>
    public class PortalManagementViewModel : GlobalisedScreen
    {
        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public PortalsManagerService PortalsManagerService { get; set; }

        [Dependency]
        public OverwriteWebMapViewModel OverwriteWebMapViewModel { get; set; }

        [Dependency]
        public SaveWebMapViewModel SaveWebMapViewModel { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Copies the password from the change event into the service, where it feeds
        /// IsNewEditPasswordValid for the form.
        /// </summary>
        public void SetPassword(PasswordChangedEventArgs e)
        {
            PortalsManagerService.NewEditPortalPassword = e.NewPassword;
        }

        public void CreateClicked()
        {
            // Invalid input does nothing: an empty field, bad URL syntax, or a URL and username
            // pair that is already configured.
            if (!PortalsManagerService.IsNewEditValid)
                return;
            PortalConnection portalConnection = new PortalConnection
            {
                PortalUrl = PortalsManagerService.NewEditPortalUrl,
                Username = PortalsManagerService.NewEditPortalUsername,
                Password = PortalsManagerService.NewEditPortalPassword
            };
            PortalsManagerService.ConfiguredPortals.Add(portalConnection);
            // The new connection becomes the only active one, because SetPortalActive clears
            // IsActive on all others before Save stores the list.
            PortalsManagerService.SetPortalActive(portalConnection);
            PortalsManagerService.Save(EventAggregator);
            // Save has already reset the form; these steps also mark the password as empty and
            // uncheck the add toggle, leaving the URL field at the https prefix.
            PortalsManagerService.ResetCreate();
            PortalsManagerService.IsPasswordEmpty = true;
            PortalsManagerService.IsAddPortalToggleButtonChecked = false;
            ResetDialogs();
        }

        public void EditClicked()
        {
            if (!PortalsManagerService.IsNewEditValid || PortalsManagerService.SelectedPortal == null)
                return;
            // The selected connection object is edited in place rather than replaced in
            // ConfiguredPortals.
            PortalConnection selectedPortal = PortalsManagerService.SelectedPortal;
            selectedPortal.Username = PortalsManagerService.NewEditPortalUsername;
            selectedPortal.PortalUrl = PortalsManagerService.NewEditPortalUrl;
            selectedPortal.Password = PortalsManagerService.NewEditPortalPassword;
            PortalsManagerService.Save(EventAggregator);
            // Save rebuilds ConfiguredPortals and blanks the form, so the portal is looked up
            // again by its new URL and username. If the edit toggle is still on, the
            // SelectedPortal setter refills the form from it.
            PortalsManagerService.SelectPortalByUrlUserName(selectedPortal.PortalUrl, selectedPortal.Username);
            ResetDialogs();
        }

        public void OpenPortalUrl(PortalConnection portal)
        {
            UrlHelper.OpenURL(portal.PortalUrl);
        }

        public void RemoveClicked()
        {
            if (PortalsManagerService.SelectedPortal != null)
            {
                bool? nullable = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, GlobalisationHelper.LocaliseString("APPLICATION_PORTALS_DELETE_QUESTION_MESSAGE", null));
                bool flag = true;
                // Only a true result, meaning Yes, removes the portal; false or null leaves the
                // list unchanged, but ResetDialogs still runs.
                if (nullable.GetValueOrDefault() == flag & nullable.HasValue)
                {
                    PortalsManagerService.ConfiguredPortals.Remove(PortalsManagerService.SelectedPortal);
                    PortalsManagerService.Save(EventAggregator);
                }
            }
            ResetDialogs();
        }

        public void SetSelectedPortalActive()
        {
            // With no selected portal the method does nothing, not even ResetDialogs. Otherwise
            // Save keeps this portal active, and the reselection restores SelectedPortal after the
            // list is rebuilt.
            PortalConnection portal = PortalsManagerService?.SelectedPortal;
            if (portal != null)
            {
                PortalsManagerService.SetPortalActive(portal);
                PortalsManagerService.Save(EventAggregator);
                PortalsManagerService.SelectPortalByUrlUserName(portal.PortalUrl, portal.Username);
                ResetDialogs();
            }
        }

        /// <summary>
        /// Calls CancelClicked on both web map view models after each portal change handled here,
        /// so neither keeps its state across the change.
        /// </summary>
        private void ResetDialogs()
        {
            SaveWebMapViewModel.CancelClicked();
            OverwriteWebMapViewModel.CancelClicked();
        }
    }
}
