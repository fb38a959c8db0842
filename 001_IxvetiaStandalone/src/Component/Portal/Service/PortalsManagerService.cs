/*
 * Holds the configured portal connections and the add/edit form state for the portal screen, and
 * moves the list between the UI and ApplicationUserConfiguration. ConfiguredPortals is filled from
 * the configuration on construction and after each Save. Save writes the list back, persists it,
 * reloads it and publishes a Changed_Active_Portal event. The add toggle, edit toggle and
 * SelectedPortal setters call one another to keep add and edit mutually exclusive and to fill the
 * form from the selected portal. Validation is computed on each read, so each setter ends with
 * RefreshUi to raise change notifications for the derived properties.
 */
namespace Ixvetia.Standalone.Component.Portal.Service
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Caliburn.Micro;
    using Events;
    using Shared.Event;
    using Shared.Caliburn;
    using Ixvetia.Standalone.Portal;
    using static Ixvetia.Shared.Configuration;
    using Ixvetia.Shared.Helper;

    public class PortalsManagerService : GlobalisedScreen, IPortalsManagerService
    {
        private string _NewUsername = "";
        private string _NewPortalUrl = "";
        private string _NewEditPortalPassword = "";
        bool _IsAddPortalToggleButtonChecked;
        bool _IsEditPortalToggleButtonChecked;
        bool _IsPasswordEmpty;
        public PortalConnection _SelectedPortal;

        /// <summary>
        /// Working list bound by the UI; ReloadPortalList rebuilds it from
        /// ApplicationUserConfiguration.PortalConnections and Save copies it back.
        /// </summary>
        public ObservableCollection<PortalConnection> ConfiguredPortals { get; } = new ObservableCollection<PortalConnection>();

        /// <summary>
        /// Returns the first connection flagged active, or null; after SetPortalActive at most one
        /// of ConfiguredPortals carries the flag.
        /// </summary>
        public PortalConnection ActivePortal => ConfiguredPortals.FirstOrDefault(p => p.IsActive);

        public bool IsAddPortalToggleButtonChecked
        {
            get => _IsAddPortalToggleButtonChecked;
            set
            {
                _IsAddPortalToggleButtonChecked = value;
                // Turning add on empties the form, clears the selection and turns edit off;
                // clearing SelectedPortal also turns edit off through its own setter.
                if (_IsAddPortalToggleButtonChecked)
                {
                    ResetCreate();
                    SelectedPortal = null;
                    IsEditPortalToggleButtonChecked = false;
                }
                RefreshUi();
            }
        }
        
        public bool IsEditPortalToggleButtonChecked
        {
            get => _IsEditPortalToggleButtonChecked;
            set
            {
                _IsEditPortalToggleButtonChecked = value;
                // Turning edit on turns add off and loads the selected portal's values into the
                // form. With no selection the fields become null, so the username, URL and
                // password checks fail.
                if (_IsEditPortalToggleButtonChecked)
                {
                    IsAddPortalToggleButtonChecked = false;
                    NewEditPortalUsername = SelectedPortal?.Username;
                    NewEditPortalUrl = SelectedPortal?.PortalUrl;
                    NewEditPortalPassword = SelectedPortal?.Password;
                    IsPasswordEmpty = true;
                }
                RefreshUi();
            }
        }

        public bool IsAddEditPortalToggleButtonChecked => IsEditPortalToggleButtonChecked || IsAddPortalToggleButtonChecked;

        public bool IsPasswordEmpty
        {
            get => _IsPasswordEmpty;
            set
            {
                _IsPasswordEmpty = value;
                RefreshUi();
            }
        }

        public string NewEditPortalUsername
        {
            get => _NewUsername;
            set
            {
                _NewUsername = value;
                RefreshUi();
            }
        }

        public string NewEditPortalUrl
        {
            get => _NewPortalUrl;
            set
            {
                _NewPortalUrl = value;
                RefreshUi();
            }
        }

        public string NewEditPortalPassword
        {
            get => _NewEditPortalPassword;
            set
            {
                _NewEditPortalPassword = value;
                RefreshUi();
            }
        }

        public PortalConnection SelectedPortal
        {
            get => _SelectedPortal;
            set
            {
                _SelectedPortal = value;
                // Clearing the selection ends editing. Choosing a portal ends adding and, while
                // editing, reloads the form from the new choice, so the form follows the portal
                // being edited.
                if (SelectedPortal == null)
                    IsEditPortalToggleButtonChecked = false;
                else
                {
                    IsAddPortalToggleButtonChecked = false;
                    if(IsEditPortalToggleButtonChecked)
                    {
                        NewEditPortalUsername = SelectedPortal?.Username;
                        NewEditPortalUrl = SelectedPortal?.PortalUrl;
                        NewEditPortalPassword = SelectedPortal?.Password;
                        IsPasswordEmpty = true;
                    }
                }
                RefreshUi();
            }
        }

        #region Validation
        /// <summary>
        /// Each part is evaluated on every read, so the result follows the current form and
        /// ConfiguredPortals; CreateClicked and EditClicked act only when it is true.
        /// </summary>
        public bool IsNewEditValid => IsNewEditUsernameValid && IsNewEditPasswordValid && IsNewEditUniquenessValid && IsNewEditUrlValid;

        /// <summary>
        /// In add mode every portal is compared; in edit mode the selected one is skipped, so
        /// saving it with unchanged values is not a clash. URL and username are trimmed and
        /// lower-cased first: with the same URL, a stored username "Admin" and a typed " admin "
        /// count as equal, so the check fails.
        /// </summary>
        public bool IsNewEditUniquenessValid => !ConfiguredPortals.Where(p => IsAddPortalToggleButtonChecked || p != SelectedPortal).Any(p => string.Equals(p.PortalUrl?.Trim()?.ToLower(), NewEditPortalUrl?.Trim()?.ToLower()) && string.Equals(p.Username?.Trim()?.ToLower(), NewEditPortalUsername?.Trim()?.ToLower()));

        public bool IsNewEditUrlValid => !string.IsNullOrEmpty(NewEditPortalUrl) && UrlHelper.CheckUrlSyntax(NewEditPortalUrl);

        public bool IsNewEditUsernameValid => !string.IsNullOrEmpty(NewEditPortalUsername);

        public bool IsNewEditPasswordValid => !string.IsNullOrEmpty(NewEditPortalPassword);
        #endregion Validation

        internal void SetPortalActive(PortalConnection connection)
        {
            if (connection == null)
                return;
            // ToList copies the collection so List.ForEach can clear every flag first, leaving the
            // passed connection as the only active one.
            ConfiguredPortals.ToList().ForEach(p => p.IsActive = false);
            connection.IsActive = true;
            RefreshUi();
        }

        public PortalsManagerService()
        {
            // Filling the list at construction also ensures
            // ApplicationUserConfiguration.PortalConnections is non-null before Save clears it.
            ReloadPortalList();
        }

        public void ReloadPortalList()
        {
            ResetCreate();
            ConfiguredPortals.Clear();
            // A missing list is replaced by an empty one, so this ForEach and the Clear and Add
            // calls in Save have a list to work on.
            if (ApplicationUserConfiguration.PortalConnections == null)
                ApplicationUserConfiguration.PortalConnections = new System.Collections.Generic.List<PortalConnection>();
            ApplicationUserConfiguration.PortalConnections.ForEach(p => ConfiguredPortals.Add(p));
            RefreshUi();
        }

        public void Save(IEventAggregator eventAggregator)
        {
            if(ConfiguredPortals.Count > 0)
            {
                // A non-empty list always leaves Save with an active portal. For example, after
                // the active one of three portals is removed, the first remaining portal becomes
                // active.
                if(!ConfiguredPortals.Any(p => p.IsActive))
                {
                    SetPortalActive(ConfiguredPortals.FirstOrDefault());
                }
            }
            ApplicationUserConfiguration.PortalConnections.Clear();
            ConfiguredPortals.ToList().ForEach(p => ApplicationUserConfiguration.PortalConnections.Add(p));
            // Distinct drops repeated entries, using PortalConnection's default equality, before
            // the list is stored.
            ApplicationUserConfiguration.PortalConnections = ApplicationUserConfiguration.PortalConnections.Distinct().ToList();
            SaveApplicationUserConfiguration();
            // Reloading rebuilds ConfiguredPortals and blanks the form through ResetCreate;
            // callers then reselect with SelectPortalByUrlUserName.
            ReloadPortalList();
            // Published on every save, whether or not the active portal changed; a null aggregator
            // skips publishing.
            eventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.Changed_Active_Portal));
        }

        public void ResetCreate()
        {
            NewEditPortalPassword = "";
            // The URL field restarts with the https scheme prefix rather than empty.
            NewEditPortalUrl = "https://";
            NewEditPortalUsername = "";
            RefreshUi();
        }

        public void SelectPortalByUrlUserName(string url, string username)
        {
            // Uses an exact, case-sensitive match, unlike the uniqueness check. No match sets
            // SelectedPortal to null, which also turns edit mode off.
            SelectedPortal = ConfiguredPortals.FirstOrDefault(p => p.PortalUrl == url && p.Username == username);
        }

        private void RefreshUi()
        {
            // The validation and toggle values have no notifications of their own, so each state
            // change re-raises all of them here.
            NotifyOfPropertyChange(() => IsNewEditUniquenessValid);
            NotifyOfPropertyChange(() => IsNewEditValid);
            NotifyOfPropertyChange(() => IsNewEditUrlValid);
            NotifyOfPropertyChange(() => IsNewEditUsernameValid);
            NotifyOfPropertyChange(() => IsNewEditPasswordValid);
            NotifyOfPropertyChange(() => IsAddPortalToggleButtonChecked);
            NotifyOfPropertyChange(() => IsEditPortalToggleButtonChecked);
            NotifyOfPropertyChange(() => IsPasswordEmpty);
            NotifyOfPropertyChange(() => NewEditPortalUsername);
            NotifyOfPropertyChange(() => NewEditPortalUrl);
            NotifyOfPropertyChange(() => SelectedPortal);
            NotifyOfPropertyChange(() => IsAddEditPortalToggleButtonChecked);
            NotifyOfPropertyChange(() => ActivePortal);
        }
    }
}
