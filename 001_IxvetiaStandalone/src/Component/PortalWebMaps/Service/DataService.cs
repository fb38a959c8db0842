/*
 * Loads the active portal's folders for its signed-in user on a background task and hands them
 * back through callbacks and a shared collection. The caller passes in its loading flag and setter
 * delegates, and the method returns at once. The WCF command runs on a worker, its folders are
 * written into foldersToFill on the UI thread under a lock, and the optional innerAction receives
 * the list afterwards. Service errors and thrown exceptions are reported as localised text through
 * setError rather than rethrown.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.PortalWebMaps.Service
{
    public class DataService
    {
        private static ILog _Logger = new DefaultLoggerAdapter<DataService>();


        public void RetrieveFolders(ConfigurationProfile configurationProfile, PortalsManagerService portalsManagerService, IWcfConnectionManager connectionManager, Guid httpConncetionId, bool isLoading, ObservableCollection<AgolFolder> foldersToFill, Action<bool> setIsLoading, Action<string> setError, Action<List<AgolFolder>> innerAction = null)
        {
            // The guard relies on the caller passing its current flag, so a call made while a load
            // is in flight does nothing.
            if (isLoading)
            {
                return;
            }

            // With no active portal there are no credentials to send, so only the error is
            // reported and the loading state is left unchanged.
            if (portalsManagerService.ActivePortal == null)
            {
                setError(GlobalisationHelper.LocaliseString("APPLICATION_PORTALS_NO_ACTIVE_CONNECTION"));
                return;
            }

            // Clears the previous error and empties the list before the worker starts, so old
            // folders are not shown during the load.
            setError("");
            setIsLoading(true);
            foldersToFill.Clear();

            AgolFolderCollection folders = null;

            // The task is not awaited, and setError and setIsLoading are called from the worker
            // thread.
            Task.Run(
                () =>
                {
                    DispatcherHelper.SetWindowBusyState(true);
                    try
                    {
                        folders = connectionManager.WcfConnectionManagerCommands.GetAgolFoldersOfUser(
                            configurationProfile,
                            httpConncetionId,
                            portalsManagerService.ActivePortal.PortalUrl,
                            portalsManagerService.ActivePortal.Username,
                            portalsManagerService.ActivePortal.PasswordDecrypted);

                        if (folders.HasError)
                        {
                            setError($"{GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_HTTP_ERROR")}\n\n{folders.ErrorMessage} - {folders.Error}");
                        }
                        else
                        {
                            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                                () =>
                                {
                                    lock (foldersToFill)
                                    {
                                        foldersToFill.Clear();
                                        // An entry with empty Id and Title always goes first, so
                                        // two valid folders give a list of three items.
                                        foldersToFill.Add(new AgolFolder { Id = "", Title = "" });
                                        // Folders flagged with errors are logged instead of
                                        // listed.
                                        folders.Folders.Where(m => !m.HasError).ToList().ForEach(m => { foldersToFill.Add(m); });
                                        folders.Folders.Where(m => m.HasError).ToList().ForEach(e => _Logger.Error($"RetrieveFolders(): Found folder with error: {e.Error} {e.ErrorMessage}"));


                                    }
                                },
                                false);

                        }
                    }
                    catch (Exception ex)
                    {
                        _Logger.Error("ReloadConnections(): " + ex.Message, ex);
                        setError(GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_HTTP_ERROR") + "\n\n" + ex.Message);
                    }

                    // Reached after a success, a service error or a caught exception, so the busy
                    // and loading states are reset in each of these cases.
                    DispatcherHelper.SetWindowBusyState(false);
                    setIsLoading(false);

                    if (innerAction != null)
                    {
                        DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                                () =>
                                {
                                    // innerAction receives the blank entry plus every returned
                                    // folder, including those with errors. If the call threw,
                                    // folders is null and only the blank entry is passed.
                                    innerAction(new List<AgolFolder>() { new AgolFolder { Id = "", Title = "" } }.Concat(folders?.Folders == null ? new List<AgolFolder>() : folders?.Folders).ToList());
                                },
                                false);
                    }

                });
        }

    }



}
