/*
 * Holds one user-management database session. Login asks the login service for a connection,
 * checks its database version and wraps it in a GeoUserMgmtAdapter, and the other members treat a
 * non-null GeoUserManagement as being logged in. Commit, Rollback and CommitToc work on that
 * adapter and record each step through AddActionLog, which raises ActionLogAdded. Logout offers to
 * save pending changes, then disposes the adapter and clears both references. StatusChanged
 * reports login and logout through OnStatusChanged, which also sets IsRunning. NotificationService
 * and MessageDialogService come from Unity property injection and must be set before these methods
 * run, because they are used without null checks.
 */
using System;
using System.Collections.Generic;

using log4net;

using bralemex.UserMgmt;

using Unity;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.UmDb.ActionLog;
using Ixvetia.UmDb.GeoProjectAdapter;

using GeoException = bralemex.UserMgmt.GeoException;

namespace Ixvetia.UmDb
{
    public class UserManagementConnection : IUserManagementConnection
    {
        private static ILog logger = new DefaultLoggerAdapter<UserManagementConnection>();
        /// <summary>
        /// Built once per instance. The setter lets another IUserManagementConnectionLogin be put
        /// in, and the new one is used only by logins made after the change.
        /// </summary>
        private IUserManagementConnectionLogin userManagementConnectionServiceLoginService = new UserManagementConnectionServiceLogin();

        private List<BaseActionLog> actionLog = new List<BaseActionLog>();

        public event EventHandler StatusChanged;

        public event EventHandler ActionLogAdded;

        public IUserManagementConnectionLogin UserManagementConnectionServiceLoginService
        {
            get { return this.userManagementConnectionServiceLoginService; }
            set { this.userManagementConnectionServiceLoginService = value; }
        }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }
        
        public IGeoOLEDB Connection { get; set; }

        public IGeoUserMgmt GeoUserManagement { get; set; }

        public bool IsRunning { get; set; } = false;

        /// <summary>
        /// IsRunning is set before the event fires, so handlers that read the property see the new
        /// state.
        /// </summary>
        protected virtual void OnStatusChanged(bool status)
        {
            IsRunning = status;

            StatusChanged?.Invoke(this, new UserManagementConnectionServiceEventArgs(status));
        }

        /// <summary>
        /// Opens an import or export connection with no version check and without creating
        /// GeoUserManagement. Afterwards GetVersion answers, but HasChanges, Commit and Rollback
        /// still see no session. When a session already exists, the method returns true and keeps
        /// the current Connection. Only GeoException is caught, so the NotImplementedException
        /// thrown for an unsupported mode reaches the caller.
        /// </summary>
        public bool LoginByPath(LogInModeImportExport logInMode, string path)
        {
            if (this.GeoUserManagement != null)
            {
                return true;
            }

            try
            {
                this.Connection = this.UserManagementConnectionServiceLoginService.CreateInputExportConnection(logInMode, path);
                return true;
            }
            catch (GeoException umEx)
            {
                // Because the type passed is null, the Oracle-only branch in HandleGeoUmException
                // can never match here.
                this.HandleGeoUmException(umEx, null);
                return false;
            }
        }

        /// <summary>
        /// If a session already exists, nothing is reopened, but StatusChanged(true) is raised
        /// again and true is returned. Every failure ends as an error notification and false, with
        /// GeoUserManagement left null, so a later call tries again.
        /// </summary>
        public bool Login(IConfigurationProfileUmdbSettings configuration)
        {
            if (this.GeoUserManagement == null)
            {
                try
                {
                    if (configuration is not null && string.IsNullOrEmpty(configuration.UMServerFileOrTNS))
                    {
                        throw new UmDbException(UmdbResources.FileNotExist);
                    }

                    this.Connection = this.UserManagementConnectionServiceLoginService.CreateConnection(this.NotificationService, configuration);

                    // When the check fails, Connection stays assigned while GeoUserManagement
                    // stays null, so the object does not count as logged in.
                    if (!this.VerifyDbVersion(this.Connection))
                    {
                        return false;
                    }

                    // Assigning GeoUserManagement is the step that marks the session as open for
                    // Logout, Commit, Rollback and HasChanges.
                    this.GeoUserManagement = new GeoUserMgmtAdapter(new GeoUserMgmt(this.Connection.InnerObject, true));

                    logger.Info(
                        string.Format(
                            UmdbResources.ConnectionInfo,
                            UmDbTypeHelper.UmDbTypeToString(configuration.UMDBType),
                            configuration.UMServerFileOrTNS,
                            configuration.UMNameOrSchemaName,
                            configuration.UMUsername)
                    );
                }
                catch (UmDbException ex)
                {
                    this.NotificationService.ShowNotificationByMessage(NotificationType.Error, ex.Message);

                    return false;
                }
                catch (GeoException umEx)
                {
                    this.HandleGeoUmException(umEx, configuration.UMDBType);
                    return false;
                }
                catch (Exception ex)
                {
                    this.NotificationService.ShowNotificationByMessage(NotificationType.Error, ex.Message);
                    return false;
                }
            }

            this.OnStatusChanged(true);
            return true;
        }

        /// <summary>
        /// Picks the message by GeoException.Number. 19 and 17 each have their own text, and 21 has
        /// its own text only when the type is Oracle. Anything else, including 21 with another type
        /// or a null type, falls through to the generic connection error, which includes the
        /// exception text.
        /// </summary>
        private void HandleGeoUmException(GeoException umEx, UmDbType? configurationUMDBType)
        {
            // UmDbAlreadyOpen
            if (umEx.Number == 19)
            {
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.Error, UmdbResources.NotificationFailedConnectAnotherUserMessage, false);
                return;
            }

            // UmLogoutWithRequestFailed
            if (umEx.Number == 17)
            {
                this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString(UmdbResources.ErrorUmLogout), umEx.Message));
                return;
            }

            // UmDbWrongType
            if (umEx.Number == 21 && configurationUMDBType == UmDbType.Oracle)
            {
                this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(UmdbResources.ErrorText, GlobalisationHelper.LocaliseString(UmdbResources.ErrorUmLogout), GlobalisationHelper.LocaliseString(UmdbResources.ErrorUmFgdb), umEx.Message));
                return;
            }

            this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString(UmdbResources.ErrorUmCreateConnection), umEx.Message));
        }

        /// <summary>
        /// Reports the version of the assembly that contains GeoUserMgmt, not the database version
        /// that GetVersion returns.
        /// </summary>
        public string GetDllVersion()
        {
            return typeof(GeoUserMgmt).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Throws UmDbException for a null connection instead of returning false. After every
        /// UmdbResources.RZip occurrence is removed, the version text must start with
        /// Configuration.MajorVersionNumber; with a major version of 10, for example, 10.4 passes
        /// and 9.8 fails.
        /// </summary>
        public bool VerifyDbVersion(IGeoOLEDB geoDb)
        {
            if (geoDb == null)
            {
                throw new UmDbException(UmdbResources.UMDBWrongType);
            }

            var dbVersion = geoDb.GetDbVersion();

            logger.Debug(UmdbResources.UMDBVersion + dbVersion + UmdbResources.SeeInstalledVersionToCompare + Configuration.MajorVersionNumber + UmdbResources.Dot);

            if (!dbVersion.Replace(UmdbResources.RZip, UmdbResources.Empty).StartsWith(Configuration.MajorVersionNumber))
            {
                logger.Warn(UmdbResources.UMDBWrongVersion + dbVersion?.Replace(UmdbResources.RZip, UmdbResources.Empty) + UmdbResources.OtherExpectedVersion + Configuration.MajorVersionNumber + UmdbResources.Dot);

                // The notification appears on every mismatch, but false is returned only when
                // IsDoUMDBVersionCheck is set; otherwise the mismatch is logged and the login goes
                // on.
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.Error, UmdbResources.NotificationFailedConnectAnotherUserMessage, false);

                if (Configuration.IsDoUMDBVersionCheck)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// IsRunning is cleared first, even when there is no session. If CheckCommitRollback
        /// throws, the adapter is neither disposed nor cleared, so the session stays open while
        /// IsRunning is already false. silent skips only the StatusChanged(false) event.
        /// </summary>
        public bool Logout(bool silent = false)
        {
            this.IsRunning = false;

            if (this.GeoUserManagement == null)
            {
                return true;
            }

            this.CheckCommitRollback();

            this.GeoUserManagement.Dispose();
            this.GeoUserManagement = null;
            this.Connection = null;
            
            if (!silent)
            {
                this.OnStatusChanged(false);
            }

            return true;
        }

        /// <summary>
        /// Asks only when there are unsaved changes. On OK it commits, and it throws UmDbException
        /// if changes are still pending afterwards. On Cancel or a null dialog result it returns,
        /// and Logout goes on without saving.
        /// </summary>
        private void CheckCommitRollback()
        {
            if (this.GeoUserManagement.DataChanged)
            {
                var dialogResult = this.MessageDialogService.ShowDialogByMessageKey(MessageDialogType.OkCancel, UmdbResources.ConfirmSaveData);

                if (dialogResult == true)
                {
                    this.Commit();

                    if (this.GeoUserManagement.DataChanged)
                    {
                        throw new UmDbException(UmdbResources.CommitErrorOnExit);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without a session. The RollbackActionLog entry is added, and ActionLogAdded
        /// raised, before Reset runs.
        /// </summary>
        public void Rollback()
        {
            if (this.GeoUserManagement == null)
            {
                return;
            }

            logger.Warn(UmdbResources.CancelOldAndStartFromScratch);

            this.AddActionLog(new RollbackActionLog());

            this.GeoUserManagement.Reset();
        }

        /// <summary>
        /// saveAll matters only when nothing has changed: passing false then shows a no-changes
        /// warning. If Save throws, no CommitActionLog entry is added and the exception reaches the
        /// caller.
        /// </summary>
        public void Commit(bool saveAll = true)
        {
            if (this.GeoUserManagement == null)
            {
                logger.Debug(UmdbResources.NoChange);
                return;
            }

            if (this.GeoUserManagement.DataChanged) // Daten haben sich geändert
            {
                logger.Debug(UmdbResources.SaveChanges);
                this.GeoUserManagement.Save();
                this.AddActionLog(new CommitActionLog(true));

                logger.Debug(UmdbResources.SaveChangesFinish);
            }
            else
            {
                this.AddActionLog(new CommitActionLog(false));

                if (!saveAll)
                {
                    this.NotificationService.ShowNotificationByMessage(NotificationType.Warning, UmdbResources.NoChangesToSave);
                }
            }
        }

        public void AddActionLog(BaseActionLog action)
        {
            // The entry is added before the event fires, so handlers find it at the end of
            // ActionLog.
            this.ActionLog.Add(action);
            this.ActionLogAdded?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Returns null when there is no Connection. After LoginByPath it answers even though no
        /// GeoUserManagement exists.
        /// </summary>
        public string GetVersion()
        {
            if (this.Connection == null)
            {
                return null;
            }

            return this.Connection.GetDbVersion();
        }

        /// <summary>
        /// Any exception from Commit is reported and followed by Rollback, which resets the unsaved
        /// changes through GeoUserManagement.Reset; the method then returns false.
        /// </summary>
        public bool CommitToc()
        {
            try
            {
                if (this.GeoUserManagement == null)
                {
                    this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(UmdbResources.CannotCommitToCNoConnectionToDatabase));
                    return false;
                }

                this.Commit();

                return true;
            }
            catch (Exception ex)
            {
                this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(UmdbResources.ErrorCommitActiveToc, ex.Message));

                this.Rollback();

                return false;
            }
        }

        /// <summary>
        /// Errors while reading DataChanged are reported and treated as no changes, so callers get
        /// false rather than an exception.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                try
                {
                    if (this.GeoUserManagement == null)
                    {
                        return false;
                    }

                    return this.GeoUserManagement.DataChanged;
                }
                catch (Exception ex)
                {
                    this.NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(UmdbResources.ErrorGetChanges, ex.Message));
                    return false;
                }
            }
        }

        public bool HasXmlProjectFullExtentChanges { get; set; } = false;

        public bool HasXmlProjectInitialExtentChanges { get; set; } = false;

        /// <summary>
        /// The getter hands out the live list, not a copy, so changes that callers make to it are
        /// seen here.
        /// </summary>
        public List<BaseActionLog> ActionLog
        {
            get { return this.actionLog; }
            private set { this.actionLog = value; }
        }

        public override string ToString()
        {
            // Reports only whether a Connection is set, for example "UMConn: True".
            return string.Format("UMConn: {0}", this.Connection != null);
        }
    }
}
