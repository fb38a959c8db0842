/*
 * Keeps an observable list of portal connections in step with the portals manager service, and
 * lets a wizard pick one or add a new one. Reset clears the list, stores the dialog and
 * notification services, clears the create-new flag, resyncs through UpdateAccounts and then
 * blanks the entry fields. UpdateAccounts runs its list changes and reselection on the UI thread.
 * CreateNewUser builds a connection from the entry fields, adds it to the service unless an equal
 * one exists, resyncs and selects it.
 */
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Portal;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Dialogs;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ixvetia.Standalone.Shared.Wizard.Portal
{
    public class PortalAccountsViewModel : GlobalisedScreen
    {
        public IMessageDialogService MessageDialogService { get; private set; }

        public delegate void SelectedPortalChangedEvent(PortalConnection user);
        public event SelectedPortalChangedEvent SelectedPortalChanged;

        private readonly ObservableCollection<PortalConnection> _Accounts = new ObservableCollection<PortalConnection>();
        public ObservableCollection<PortalConnection> Accounts => _Accounts;

        private PortalConnection _SelectedAccount;
        public PortalConnection SelectedAccount
        {
            get => _SelectedAccount;
            set
            {
                _SelectedAccount = value;

                // Subscribers are invoked before the binding notification, on every assignment,
                // including null or an unchanged value.
                SelectedPortalChanged?.Invoke(_SelectedAccount);

                NotifyOfPropertyChange(() => SelectedAccount);
            }
        }

        public IPortalsManagerService PortalsManagerService { get; }

        public PortalAccountsViewModel(IPortalsManagerService portalsManagerService)
        {
            PortalsManagerService = portalsManagerService;
        }

        public void Reset(IMessageDialogService messageDialogService, INotificationService notificationService)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                Accounts.Clear();
            });

            MessageDialogService = messageDialogService;
            NotificationService = notificationService;

            // The backing field is written directly, so the change is only announced after
            // UpdateAccounts has run.
            _IsCreateNewPortalChecked = false;

            UpdateAccounts();

            NotifyOfPropertyChange(() => IsCreateNewPortalChecked);

            SetNewUsername();
        }

        public void UpdateAccounts()
        {
            // Both snapshots are taken before dispatching. Removal walks the old snapshot only, so
            // entries added just above are never removed again.
            var item_list = PortalsManagerService.ConfiguredPortals.ToList();

            var account_list = Accounts.ToList();

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                item_list.Where(c => !Accounts.Contains(c)).ToList().ForEach(c => Accounts.Add(c));

                account_list.Where(c => !item_list.Contains(c)).ToList().ForEach(c => Accounts.Remove(c));

                if (SelectedAccount == null)
                {
                    SelectedAccount = Accounts.FirstOrDefault();
                }
                else
                {
                    // Swaps the selection for the equal instance held in Accounts. If the old
                    // selection is no longer configured, this yields null.
                    SelectedAccount = Accounts.FirstOrDefault(c => c.Equals(SelectedAccount));
                }

            });
        }

        public string _CreatePortalUrl;
        public string CreatePortalUrl
        {
            get => _CreatePortalUrl;
            set
            {
                // The value goes through CutWhenNrOccurrence('/', 4) and is trimmed. A null result
                // from that call stays null.
                _CreatePortalUrl = value.CutWhenNrOccurrence('/', 4)?.Trim();

                NotifyOfPropertyChange(() => CreatePortalUrl);
                // IsCreateNewPortalValid depends on both the URL and the username, so each of
                // their setters re-raises it.
                NotifyOfPropertyChange(() => IsCreateNewPortalValid);
            }
        }

        private string _CreateNewUsername;
        public string CreateNewUsername
        {
            get => _CreateNewUsername;
            set
            {
                _CreateNewUsername = value?.Trim();

                NotifyOfPropertyChange(() => CreateNewUsername);
                NotifyOfPropertyChange(() => IsCreateNewPortalValid);
            }
        }

        private string _CreateNewPassword;
        public string CreateNewPassword
        {
            get => _CreateNewPassword;
            set => _CreateNewPassword = value;
        }

        private string _CreateNewUnencryptedPassword;
        public string CreateNewUnencryptedPassword
        {
            get => _CreateNewUnencryptedPassword;
            set => _CreateNewUnencryptedPassword = value;
        }

        /// <summary>
        /// Valid needs a non-empty URL that passes CheckUrlSyntax and a non-empty username. The
        /// password is not checked here.
        /// </summary>
        public bool IsCreateNewPortalValid => !string.IsNullOrEmpty(CreatePortalUrl) && CreatePortalUrl.CheckUrlSyntax() && !string.IsNullOrEmpty(CreateNewUsername);

        private bool _IsCreateNewPortalChecked;
        public bool IsCreateNewPortalChecked
        {
            get => _IsCreateNewPortalChecked;
            set
            {
                _IsCreateNewPortalChecked = value;

                NotifyOfPropertyChange(() => IsCreateNewPortalChecked);
            }
        }

        private INotificationService NotificationService { get; set; }

        private void SetNewUsername()
        {
            // The password setters raise no notification, so IsPasswordEmpty is raised by hand
            // after the fields are blanked.
            CreatePortalUrl = string.Empty;
            CreateNewUsername = string.Empty;
            CreateNewPassword = string.Empty;
            CreateNewUnencryptedPassword = string.Empty;
            NotifyOfPropertyChange(() => CreatePortalUrl);
            NotifyOfPropertyChange(() => CreateNewUsername);
            NotifyOfPropertyChange(() => IsPasswordEmpty);
        }

        public void SetPassword(PasswordChangedEventArgs e)
        {
            // Both forms are kept. Only CreateNewPassword goes into a new connection, while
            // IsPasswordEmpty tests the unencrypted one.
            CreateNewPassword = e.NewPassword;
            CreateNewUnencryptedPassword = e.NewUnencryptedPassword;

            NotifyOfPropertyChange(() => IsPasswordEmpty);
        }

        public bool IsPasswordEmpty => string.IsNullOrEmpty(CreateNewUnencryptedPassword);

        public void CreateNewUser()
        {
            var portal_connection = new PortalConnection { PortalUrl = CreatePortalUrl, Username = CreateNewUsername, Password = CreateNewPassword, };
            // Contains uses PortalConnection equality, so repeating the same entry does not add a
            // duplicate.
            if (!PortalsManagerService.ConfiguredPortals.Contains(portal_connection))
            {
                PortalsManagerService.ConfiguredPortals.Add(portal_connection);
            }

            UpdateAccounts();

            // Picks the list's element equal to the new connection. It is null if the service's
            // list did not take the addition.
            SelectedAccount = Accounts.FirstOrDefault(c => c != null && c.Equals(portal_connection));

            IsCreateNewPortalChecked = false;
        }

        /// <summary>
        /// Returns true when nothing is selected, or when the selection still equals some
        /// configured portal. It returns false once the selected connection has left the service.
        /// </summary>
        internal bool ExistsSelectedAccount() => SelectedAccount == null || PortalsManagerService.ConfiguredPortals.ToList().Any(c => c.Equals(SelectedAccount));
    }
}
