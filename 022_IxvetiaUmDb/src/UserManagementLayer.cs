using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Unity;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb.ActionLog;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.XmlModel.Bralemex.Model;

using bralemex.UserMgmt;

namespace Ixvetia.UmDb
{
    public class UserManagementLayer : IUserManagementLayer
    {
        private static readonly ILog Logger = new DefaultLoggerAdapter<UserManagementConnection>();

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IUserManagementConnection UserManagementConnectionService { get; set; }

        /// <summary>
        /// Renames a layer within all maps, that were created by ixvetia
        /// </summary>
        /// <param name="projectId">ProjectId of the project</param>
        /// <param name="services">services to rename layer for</param>
        /// <param name="layerIdentifierOld">layer identifier to find the layer</param>
        /// <param name="layerIdentifierNew">New name of the layer</param>
        /// <param name="checkCaseSensitive">true = casesen search, otherwise only lower</param>
        public void RenameLayer(
            string projectId,
            List<ServiceData> services,
            string layerIdentifierOld,
            string layerIdentifierNew,
            bool checkCaseSensitive)
        {
            // Any exception is logged with its stack trace and then rethrown, so callers still see
            // the failure.
            try
            {
                // An empty service list ends the call before the project lookup, so nothing is
                // queried or changed.
                if (services.Count <= 0)
                {
                    return;
                }

                var project = GetProject(projectId);
                // An unknown project id is ignored without logging.
                if (project == null)
                {
                    return;
                }

                foreach (var service in services)
                {
                    // Map names are compared case-sensitively against the encoded service name
                    // here, unlike the lowercase match in DeleteLayer.
                    var map = project.Maps.FirstOrDefault(m => string.Equals(m.Name, Shared.Helper.UrlHelper.EncodeUmdbString(service.ServiceNameUmdb, true, Ixvetia.Globalisation.Constants.EncodeServiceUrlForUmdbValidChars)));
                    if (map == null)
                    {
                        Logger.Error("Project does not contain a service: " + layerIdentifierOld + " Rename to new name " + layerIdentifierNew?.ToLower() + " cannot be processed.");
                        // Returns rather than continuing, so services after the first missing map
                        // are not processed.
                        return;
                    }

                    foreach (var layer in map.Layers)
                    {
                        // Without the case-sensitive flag, both sides are lowered; an exact match
                        // is always accepted as well.
                        if (!checkCaseSensitive && string.Equals(layer.Index?.ToLower(), layerIdentifierOld?.ToLower())
                            || string.Equals(layer.Index, layerIdentifierOld))
                        {
                            Logger.Info("Rename Layer of map: " + layerIdentifierOld + " Rename to new name: " + layerIdentifierNew?.ToLower());
                            // The new identifier is lowered before renaming, so layer indexes are
                            // always stored in lowercase.
                            RenameGeoLayer(map, layer, layerIdentifierNew?.ToLower());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Exception occured: " + e.Message + " Stacktrace: " + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Deletes a layer within all maps, that were created by ixvetia
        /// </summary>
        /// <param name="projectId">ProjectId of the project</param>
        /// <param name="services">services to delete layer for</param>
        /// <param name="layerIdentifierToDelete">Identifier of the layer</param>
        public void DeleteLayer(string projectId, List<ServiceData> services, string layerIdentifierToDelete)
        {
            // Only GeoException is caught here; other exceptions propagate without a rollback.
            try
            {
                if (services.Count <= 0)
                {
                    return;
                }

                var project = GetProject(projectId);
                if (project == null)
                {
                    Logger.Error("Project for layer deletion not found: " + layerIdentifierToDelete?.ToLower() + ".");
                    return;
                }

                foreach (var service in services)
                {
                    // Both map name and encoded service name are lowered, so this match ignores
                    // case.
                    var map = project.Maps.FirstOrDefault(m => string.Equals(m.Name?.ToLower(), Shared.Helper.UrlHelper.EncodeUmdbString(service.ServiceNameUmdb, true, Ixvetia.Globalisation.Constants.EncodeServiceUrlForUmdbValidChars)?.ToLower()));
                    if (map == null)
                    {
                        // A missing map stops the whole loop, leaving later services untouched.
                        return;
                    }

                    var layer = map.Layers.FirstOrDefault(m => string.Equals(m.Index?.ToLower(), layerIdentifierToDelete?.ToLower()));
                    if (layer == null)
                    {
                        Logger.Info("Layer to delete not found: " + layerIdentifierToDelete);
                        // Layer lookup ignores case; a missing layer also stops processing of the
                        // remaining services.
                        return;
                    }

                    Logger.Info("Delete Layer: " + layerIdentifierToDelete?.ToLower());
                    DeleteMapLayer(map, layer);
                }
            }
            catch (GeoException e)
            {
                // Reports the failure and rolls back the pending database changes.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, $"Layer konnte nicht angelegt werden. Grund: {e}", false);
                UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Finds a specific project with the given project id from geo user management data db.
        /// </summary>
        /// <param name="projectId">ProjectId of the project</param>
        /// <returns>Geo project info</returns>
        private IGeoProject GetProject(string projectId)
        {
            // Returns null if no project has this id.
            return UserManagementConnectionService.GeoUserManagement.FindProjects(projectId, null).FirstOrDefault();
        }

        private void DeleteMapLayer(IGeoMap geoMap, IGeoLayer layer)
        {
            // The action log entry is written before the delete so it still holds the layer's GUID
            // and old index.
            UserManagementConnectionService.AddActionLog(new DeleteLayerActionLog(geoMap.GUID, geoMap.Name, layer.GUID, layer.Index));
            geoMap.DeleteLayer(layer);
        }

        /// <summary>
        /// Rename map layer
        /// </summary>
        /// <param name="geoMap">The geo map</param>
        /// <param name="layer">The layer to rename</param>
        /// <param name="layerIdentifierNew">New name of the layer</param>
        /// <returns>true if sucessfully finished. false if layer already renamed correctly or not finished.</returns>
        private bool RenameGeoLayer(IGeoMap geoMap, IGeoLayer layer, string layerIdentifierNew)
        {
            // LayerByIndex is used as an existence probe: success means the new identifier is
            // already taken, and GeoException 4009 means it is free.
            try
            {
                // Assert the geolayer does not already exist.
                layerIdentifierNew = layerIdentifierNew?.ToLower();
                geoMap.LayerByIndex(layerIdentifierNew);
                NotificationService.ShowNotificationByMessage(
                    NotificationType.Info,
                    string.Format(GlobalisationHelper.LocaliseString("UmDb_LayerRenamingKeyAssertion", null), layerIdentifierNew),
                    false);
                // The target name already exists, so no rename takes place.
                return false;
            }
            catch (GeoException e)
            {
                // Layer does not exist, rename
                if (e.Number == 4009)
                {
                    // Logs the old index before overwriting it, so the log entry keeps both names.
                    UserManagementConnectionService.AddActionLog(new RenameLayerActionLog(geoMap.GUID, geoMap.Name, layer.GUID, layer.Index, layerIdentifierNew));
                    layer.Index = layerIdentifierNew;
                    // Name and Index are kept identical after a rename.
                    layer.Name = layerIdentifierNew;
                    NotificationService.ShowNotificationByMessage(
                        NotificationType.Warning,
                        string.Format(
                            "Layer der Domain hatte falschen Namen und wurde geändert. {0}",
                            e.ToString()),
                        false);

                    return true;
                }

                // Any other GeoException: try to remove the layer, then report the failure and
                // roll back.
                try
                {
                    geoMap.DeleteLayer(layer);
                }
                catch (GeoException)
                {
                    // Do nothing -> exception says that the layer was not found'
                    // so it does not matter and we can create it.
                }

                NotificationService.ShowNotificationByMessage(
                    NotificationType.Error,
                    string.Format(
                        GlobalisationHelper.LocaliseString("UmDb_LayerRenamingFailed", null),
                        e.ToString()),
                    false);
                UserManagementConnectionService.Rollback();
                return false;
            }
        }
    }
}
