/*
 * View model for choosing an existing publisher account or creating a new one from a server URL,
 * username, password and federated flag, all held in a project configuration. Reset must run
 * first: it stores the services, callbacks and configuration, reloads Accounts and clears the
 * entry fields. UpdateAccounts merges the configuration's publishers into the observable list on
 * the UI thread and keeps the selection where an equal account still exists. CreateNewUser
 * validates the entry, locks the configuration file, rejects duplicates, writes the new user into
 * the configuration, selects it and asks for a save. Every assignment to SelectedAccount raises
 * SelectedPublisherChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Shared.Version;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
	public class ArcGisMapServiceAccountsViewModel : GlobalisedScreen
	{
		#region private fields

		private IMessageDialogService _MessageDialogService;
		/// <summary>
		/// Backing delegate for NewPublisherUserCreatedOrSynchronised; it is raised at the end of a
		/// successful CreateNewUser.
		/// </summary>
		private event Action newPublisherUserCreatedOrSynchronised;

		public IMessageDialogService MessageDialogService
		{
			get { return _MessageDialogService; }
			private set { _MessageDialogService = value; }
		}

		private INotificationService NotificationService { get; set; }

		/// <summary>
		/// Supplied by Reset and invoked after a new user has been added, so the host can mark the
		/// configuration for saving.
		/// </summary>
		private Action ApplicationConfigurationNeedsSave { get; set; }

		/// <summary>
		/// Supplied by Reset and queried before a user is added; a true result makes CreateNewUser
		/// ask for confirmation first.
		/// </summary>
		private Func<bool> HasApplicationConfigurationChanges { get; set; }

		#region Event

		public event Action NewPublisherUserCreatedOrSynchronised
		{
			add { newPublisherUserCreatedOrSynchronised += value; }
			remove { newPublisherUserCreatedOrSynchronised -= value; }
		}
		#endregion // Event

		public delegate void SelectedPublisherChangedEvent(PublisherUser user);
		private event SelectedPublisherChangedEvent selectedPublisherChangedEvent;
		#region Event

		public event SelectedPublisherChangedEvent SelectedPublisherChanged
		{
			add { selectedPublisherChangedEvent += value; }
			remove { selectedPublisherChangedEvent -= value; }
		}

		#endregion // Event

		private readonly ObservableCollection<PublisherUser> _Accounts = new ObservableCollection<PublisherUser>();
		public ObservableCollection<PublisherUser> Accounts
		{
			get { return _Accounts; }
		}

		private PublisherUser _SelectedAccount;
		public PublisherUser SelectedAccount
		{
			get
			{
				return _SelectedAccount;
			}
			// Raises SelectedPublisherChanged before the property notification, even when the
			// value is unchanged; handlers get null when the list is empty.
			set
			{
				_SelectedAccount = value;
				if (selectedPublisherChangedEvent != null)
				{
					selectedPublisherChangedEvent(_SelectedAccount);
				}
				NotifyOfPropertyChange(() => SelectedAccount);
			}
		}

		public string _CreateServerUrl;
		public string CreateServerUrl
		{
			get
			{
				return _CreateServerUrl;
			}
			// The value goes through StringHelper.CutAfterStarts with the protocol constant and is
			// then trimmed; a null result stays null because of the null-conditional Trim.
			set
			{
				_CreateServerUrl = StringHelper.CutAfterStarts(value, VersionNumberConstants.HttpProtocolWithHyphener, false, true)?.Trim();
				NotifyOfPropertyChange(() => CreateServerUrl);
			}
		}
		private string _CreateNewUsername;
		public string CreateNewUsername
		{
			get
			{
				return _CreateNewUsername;
			}
			set
			{
				_CreateNewUsername = value?.Trim();
				NotifyOfPropertyChange(() => CreateNewUsername);
			}
		}

		private string _CreateNewPassword;
		public string CreateNewPassword
		{
			get
			{
				return _CreateNewPassword;
			}
			// This property and CreateNewUnencryptedPassword raise no change notification;
			// SetPassword fills both and notifies IsPasswordEmpty instead.
			set
			{
				_CreateNewPassword = value;
			}
		}

		private string _CreateNewUnencryptedPassword;
		public string CreateNewUnencryptedPassword
		{
			get
			{
				return _CreateNewUnencryptedPassword;
			}
			set
			{
				_CreateNewUnencryptedPassword = value;
			}
		}

		private bool _CreateNewIsFederatedServer;
		public bool CreateNewIsFederatedServer
		{
			get
			{
				return _CreateNewIsFederatedServer;
			}
			set
			{
				_CreateNewIsFederatedServer = value;
			}
		}

		private bool _IsCreateNewPublisherChecked;
		public bool IsCreateNewPublisherChecked
		{
			get
			{
				return _IsCreateNewPublisherChecked;
			}
			set
			{
				_IsCreateNewPublisherChecked = value;
				NotifyOfPropertyChange(() => IsCreateNewPublisherChecked);
			}
		}

		private IProjectConfiguration applicationConfiguration;
		/// <summary>
		/// True when the major schema version is below 105. It reads applicationConfiguration
		/// directly, so it needs a prior Reset with a non-null configuration.
		/// </summary>
		public bool UseOldCrypto { get { return applicationConfiguration.XsdVersionNumber.GetXsdVersionNumberMajor(true) < 105; } }

		private bool _IsSchema106OrHigher;

		public bool IsSchema106OrHigher
		{
			get
			{
				return _IsSchema106OrHigher;
			}
			set
			{
				this._IsSchema106OrHigher = value;
			}
		}

		#endregion // private fields

		public void Reset(IMessageDialogService messageDialogService, INotificationService notificationService, IProjectConfiguration applicationConfiguration, Func<bool> hasApplicationConfigurationChanges, Action applicationConfigurationNeedsSave)
		{
			this.IsSchema106OrHigher = (applicationConfiguration?.XsdVersionNumber).GetXsdVersionNumberMajor(true) >= 106;
			DispatcherHelper.ExecuteOnUiThreadSupportTesting(Accounts.Clear, false);
			this.MessageDialogService = messageDialogService;
			this.HasApplicationConfigurationChanges = hasApplicationConfigurationChanges;
			this.ApplicationConfigurationNeedsSave = applicationConfigurationNeedsSave;
			this.CreateNewIsFederatedServer = this.IsSchema106OrHigher ? true : false ;
			this.NotificationService = notificationService;
			// Writes the backing field so no notification fires here; the change is announced
			// after UpdateAccounts.
			this._IsCreateNewPublisherChecked = false;
			this.applicationConfiguration = applicationConfiguration;
			// Needs applicationConfiguration, which is assigned on the line above, because it
			// reads the publishers from it.
			UpdateAccounts();
			NotifyOfPropertyChange(() => IsSchema106OrHigher);
			NotifyOfPropertyChange(() => UseOldCrypto);
			NotifyOfPropertyChange(() => IsCreateNewPublisherChecked);
			ResetNewUsernameFields();
		}

		/// <summary>
		/// Compares a fresh list from the configuration with a snapshot of Accounts using Equals.
		/// For example, with Accounts {A, B} and configuration {B, C}, it adds C and removes A,
		/// leaving {B, C}. A null selection becomes the first account. Any other selection is
		/// replaced by the equal item in the list, or by null if none exists.
		/// </summary>
		public void UpdateAccounts()
		{
			List<PublisherUser> original = new BralemexSchemaApplicationConfigurationService().GetPublishers(this.applicationConfiguration, false);
			List<PublisherUser> current = this.Accounts.ToList();

			DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
			{
				original.Where(o => !this.Accounts.Contains(o)).ToList().ForEach(o => this.Accounts.Add(o));
				current.Where(o => !original.Contains(o)).ToList().ForEach(o => this.Accounts.Remove(o));
				if (this.SelectedAccount == null)
				{
					this.SelectedAccount = this.Accounts.FirstOrDefault();
				}
				else
				{
					this.SelectedAccount = this.Accounts.FirstOrDefault(o => o.Equals(this.SelectedAccount));
				}

			}, false);

		}

		/// <summary>
		/// Sets the federated flag to true whatever the schema version, and notifies each field so
		/// bound inputs clear.
		/// </summary>
		private void ResetNewUsernameFields()
		{
			CreateServerUrl = string.Empty;
			CreateNewUsername = string.Empty;
			CreateNewPassword = string.Empty;
			CreateNewUnencryptedPassword = string.Empty;
			CreateNewIsFederatedServer = true;
			NotifyOfPropertyChange(() => CreateServerUrl);
			NotifyOfPropertyChange(() => CreateNewUsername);
			NotifyOfPropertyChange(() => CreateNewIsFederatedServer);
			NotifyOfPropertyChange(() => IsPasswordEmpty);
		}

		public void SetPassword(PasswordChangedEventArgs e)
		{
			CreateNewPassword = e.NewPassword;
			CreateNewUnencryptedPassword = e.NewUnencryptedPassword;
			NotifyOfPropertyChange(() => IsPasswordEmpty);
		}

		public bool IsPasswordEmpty => string.IsNullOrEmpty(CreateNewUnencryptedPassword);

		public void CreateNewUser()
		{
			// An invalid URL ends the method silently, with no message shown.
			if (!UrlHelper.CheckUrlSyntax(CreateServerUrl))
			{
				return;
			}

			// An empty username clears the stored password but does not stop the creation.
			if (string.IsNullOrEmpty(CreateNewUsername))
			{
				CreateNewPassword = string.Empty;
				NotifyOfPropertyChange(() => IsPasswordEmpty);
			}

			if (!FileLockHelper.TryLockFile(this.MessageDialogService, this.applicationConfiguration, -1))
			{
				return;
			}

			// Usernames and URLs are compared case-insensitively after trimming. The entered URL
			// first goes through RemoveLastCharsFromIfExist with the path separator, the same form
			// stored as ServerUrl below.
			if (this.Accounts.Any(o => string.Equals(o.Username?.ToLower().Trim(), CreateNewUsername?.ToLower().Trim()) && string.Equals(o.ServerUrl?.ToLower().Trim(), CreateServerUrl == null ? null : UrlHelper.RemoveLastCharsFromIfExist(CreateServerUrl, VersionNumberConstants.PathSeparator)?.ToLower().Trim())))
			{
				this.NotificationService.ShowNotificationByMessage(NotificationType.Info, GlobalisationHelper.LocaliseString(Ixvetia.Shared.StringResources.WorkingFolderHasUserConflict), false);
				return;
			}

			if (this.HasApplicationConfigurationChanges())
			{
				bool? result = this.MessageDialogService.ShowDialogByMessage(MessageDialogType.OkCancelWarning, GlobalisationHelper.LocaliseString(Ixvetia.Shared.StringResources.WorkingFolderHasUnencryptedPassword));
				// A closed dialog yields null, and GetValueOrDefault turns it into false, so it
				// aborts like Cancel.
				if (!result.GetValueOrDefault())
				{
					return;
				}
			}

			PublisherUser newPublisherUser = new PublisherUser { Username = CreateNewUsername?.Trim(), IsFederatedServer = this.CreateNewIsFederatedServer, ServerUrl = CreateServerUrl == null ? null : UrlHelper.RemoveLastCharsFromIfExist(CreateServerUrl, VersionNumberConstants.PathSeparator)?.Trim(), PasswordDecrypted = this.CreateNewUnencryptedPassword, Password = this.CreateNewPassword };


			// The returned element is kept on the user so that later edits of this account refer
			// to its node in the configuration.
			IXmlElement element = new BralemexSchemaApplicationConfigurationService().AddPublisherUser(this.applicationConfiguration, newPublisherUser);

			newPublisherUser.Element = element;

			DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
			{
				this.Accounts.Add(newPublisherUser);
			}, false);

			// Setting the selection raises SelectedPublisherChanged for the new user.
			this.SelectedAccount = newPublisherUser;

			this.ApplicationConfigurationNeedsSave();
			ResetNewUsernameFields();
			this.IsCreateNewPublisherChecked = false;
			this.newPublisherUserCreatedOrSynchronised?.Invoke();
		}

		/// <summary>
		/// A null selection counts as valid. Otherwise the configuration is read again, so an
		/// account removed from it since the last UpdateAccounts makes this false.
		/// </summary>
		internal bool IsSelectedAccountValid()
		{
			if (this.SelectedAccount == null)
			{
				return true;
			}

			return new BralemexSchemaApplicationConfigurationService().GetPublishers(this.applicationConfiguration, false).Any(o => o.Equals(this.SelectedAccount));
		}
	}
}
