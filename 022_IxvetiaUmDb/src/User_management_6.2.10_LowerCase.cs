/*
 * Runs a one-time migration that lowercases map names, the layer indexes inside each map and table
 * names, then commits. A configuration item marks the migration as done, so later calls skip it.
 * Where several entries differ only in casing, at most one of them is lowercased, so no two names
 * become identical. A separate check warns about map names that clash case-insensitively, and it
 * records its own marker only when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb
{
    public class UserManagementMigrationLowerCase
    {
        public void MakeServiceLayerAndTableNamesLowerCase(IUserManagementConnection service)
        {
            // Nothing is renamed once any item exists for the migration key; a null lookup result
            // counts as absent.
            if (service.GeoUserManagement.FindConfigurationItems(VersionController.ControllerKey, VersionController.MigrationTableKeyLowerCase)?.FirstOrDefault() == null)
            {
                MakeLayerNamesLowerCase(service);
                MakeTableNamesLowerCase(service);

                // This marker is what makes the guard above skip the renaming on later calls.
                service.GeoUserManagement.CreateConfigurationItem(VersionController.ControllerKey, VersionController.MigrationTableKeyLowerCase, VersionController.Part2Version);
                
                service.Commit(true);
            }
        }

        public void ShowInitialWarningWhenMultipleServicesWithSameName(INotificationService notificationService, IUserManagementConnection service)
        {
            // Because of the short-circuit, the check runs only while no marker exists. The marker
            // is written only when no duplicates are found, so the warning repeats on every call
            // until the clashes are gone.
            if (service.GeoUserManagement.FindConfigurationItems(VersionController.ControllerKey, VersionController.InitialTableLayerWarning)?.FirstOrDefault() == null 
                && CheckForMultipleLayersWithSameName(notificationService, service))
            {
                service.GeoUserManagement.CreateConfigurationItem(VersionController.ControllerKey, VersionController.InitialTableLayerWarning, VersionController.Part2Version);
            }
        }

        #region private methods

        private void MakeTableNamesLowerCase(IUserManagementConnection service)
        {
            var tables = service.GeoUserManagement.FindTables();
            // First pass: lowercase each name that has uppercase letters and matches no other
            // table case-insensitively. Null names equal their null lowercase form and are
            // skipped.
            tables.Where(t => !string.Equals(t.Name, t.Name?.ToLower()))
                .Where(t => tables.Count(x => string.Equals(x.Name?.ToLower(), t.Name?.ToLower())) == 1)
                .ToList()
                .ForEach(t => t.Name = t.Name?.ToLower());

            // if there are tables with the same name but with different casings, the table that contains lower names will be reused
            tables.Where(t => !string.Equals(t.Name, t.Name?.ToLower()))
                .Select(t => t.Name?.ToLower())
                .Distinct()
                .Where(n => tables.Count(x => string.Equals(x.Name?.ToLower(), n?.ToLower())) > 1 && !tables.Any(x => string.Equals(n, x.Name)))
                .ToList()
                .ForEach(n =>
                {
                    // Only the first table of a clashing group, in list order, is renamed. For
                    // example, "Roads" and "ROADS" become "roads" and "ROADS". If "roads" already
                    // existed, the filter above dropped the group and nothing changes.
                    var reuseLayer = tables.FirstOrDefault(t => string.Equals(t.Name?.ToLower(), n?.ToLower()));

                    if (reuseLayer != null)
                    {
                        reuseLayer.Name = reuseLayer.Name?.ToLower();
                    }
                });
        }

        /// <summary>
        /// Map names follow the same two passes as table names.
        /// </summary>
        private void MakeLayerNamesLowerCase(IUserManagementConnection service)
        {
            var maps = service.GeoUserManagement.FindMaps();
            maps.Where(m => !string.Equals(m.Name, m.Name?.ToLower()))
                .Where(m => maps.Count(x => string.Equals(x.Name?.ToLower(), m.Name?.ToLower())) == 1)
                .ToList()
                .ForEach(m => m.Name = m.Name?.ToLower());

            // if there are maps with the same name but with different casings, the map that contains lower names will be reused
            maps.Where(m => !string.Equals(m.Name, m.Name?.ToLower()))
                .Select(m => m.Name?.ToLower())
                .Distinct()
                .Where(n => maps.Count(x => string.Equals(x.Name?.ToLower(), n?.ToLower())) > 1 && !maps.Any(x => string.Equals(n, x.Name)))
                .ToList()
                .ForEach(n =>
                {
                    var reuseLayer = maps.FirstOrDefault(m => string.Equals(m.Name?.ToLower(), n?.ToLower()));

                    if (reuseLayer != null)
                    {
                        reuseLayer.Name = reuseLayer.Name?.ToLower();
                    }
                });

            // Indexes are compared only within one map's layers, so equal indexes in different
            // maps are handled independently.
            maps.ToList().ForEach(m => MakeLayerIndexesLowerCase(m.Layers));
        }

        /// <summary>
        /// Unique indexes are lowercased directly. In a clashing group, only the first layer is
        /// lowercased, and only when no layer already has the all-lowercase index.
        /// </summary>
        private void MakeLayerIndexesLowerCase(List<IGeoLayer> layers)
        {
            layers.Where(l => !string.Equals(l.Index, l.Index?.ToLower()))
                .Where(l => layers.Count(x => string.Equals(x.Index?.ToLower(), l.Index?.ToLower())) == 1)
                .ToList()
                .ForEach(l => l.Index = l.Index?.ToLower());

            // if there are layers with the same index but with different casings, the layer that contains lower names will be reused
            layers.Where(l => !string.Equals(l.Index, l.Index?.ToLower()))
                .Select(l => l.Index?.ToLower())
                .Distinct()
                .Where(n => layers.Count(x => string.Equals(x.Index?.ToLower(), n?.ToLower())) > 1 && !layers.Any(x => string.Equals(n, x.Index)))
                .ToList()
                .ForEach(n => {
                        var reuseLayer = layers.FirstOrDefault(l => string.Equals(l.Index?.ToLower(), n?.ToLower()));

                        if (reuseLayer != null)
                        {
                            reuseLayer.Index = reuseLayer.Index?.ToLower();
                        }
                    });
        }

        private bool CheckForMultipleLayersWithSameName(INotificationService notificationService, IUserManagementConnection service)
        {
            var maps = service.GeoUserManagement.FindMaps();

            // Clashing names are reported in lowercase and once each, so "Roads" and "ROADS" yield
            // the single entry "roads".
            var duplicates = maps.Where(m => maps.Count(x => string.Equals(x.Name?.ToLower(), m.Name?.ToLower())) > 1)
                .Select(m => m.Name?.ToLower())
                .Distinct()
                .ToList();

            if (duplicates.Count > 0)
            {
                notificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("IncompleteMigrationMultipleLayersWithSameName_6_2_10", null), string.Join(", ", duplicates)), false, false, null);
            }

            // True means no clashes, which lets the caller write its marker.
            return duplicates.Count == 0;
        }

        #endregion
    }
}
