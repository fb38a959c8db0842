using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
    // Members of GeoUserMgmt that the other parts use and no file of the class declares.
    public partial class GeoUserMgmt
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoUserMgmt));

        // set per connection type in CreateGeoUserMgmt: MSSQL compares wildcards case-insensitively
        internal static bool bWildCmpCaseSensitive = true;

        // wildcards of the Find* search strings
        internal static readonly char[] Wildcards = { '*', '?' };

        // which table links a group to a project (FindGeoProjects)
        public enum GeoProjectPermissionType
        {
            GeoProjectGroup,
            GeoProjectPermission,
            GeoMapViewPermission,
            GeoBaseMapPermission
        }

        // which permission links a group to a map (FindMaps)
        public enum GeoMapPermissionType
        {
            GeoLayerPermission,
            GeoMapPermission
        }

        // name only, any type
        internal GeoFilter[] FindFilters_Internal(string pName)
        {
            return FindFilters_Internal(pName, GeoFilterType.Undefined);
        }

        // name only, any type
        internal GeoDataSource[] FindDataSources_Internal(string pName)
        {
            return FindDataSources_Internal(pName, GeoDataSourceType.Undefined);
        }

        // no group filter
        internal GeoTable[] FindTables_Internal(string pName, string pDescription, string pDSGUID)
        {
            return FindTables_Internal(pName, pDescription, pDSGUID, "", false);
        }

        /// <summary>
        /// The configuration of a project for a user with the given groups (and their parent groups):
        /// the extent filters cover the extents of all groups' configurations and are held in memory
        /// only; print profile and map view come from the first group that has a configuration.
        /// </summary>
        internal IGeoProjectConfiguration GetProjectConfiguration_Internal(GeoProject pGeoProject, GeoGroup[] pGeoGroups)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start GetProjectConfiguration_Internal");
            if (pGeoGroups == null || pGeoGroups.Length == 0)
            {
                throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
            }
            pGeoGroups = GetAllParentGroups(pGeoGroups);

            GeoProjectConfiguration first = null;
            GeoExtentFilter extFilter = null;
            GeoExtentFilter extFilterInit = null;
            GeoMapView mapView = null;
            foreach (GeoGroup group in pGeoGroups)
            {
                IDictionary<string, GeoProjectConfiguration> configurations =
                    GeoConnector.FindGeoProjectConfigurations(pGeoProject, group, "", "", "", "", "");
                if (configurations.Count == 0) continue;
                GeoProjectConfiguration configuration = configurations.Values.First();
                if (first == null) first = configuration;
                if (mapView == null) mapView = configuration.MapView_Internal;
                extFilter = UnionExtent(extFilter, configuration.ExtFilter_Internal);
                extFilterInit = UnionExtent(extFilterInit, configuration.ExtFilterInit_Internal);
            }
            if (first == null)
            {
                throw new GeoException(GeoException.PC_PROJCONF_NOT_FOUND, pGeoProject.Name);
            }
            if (logger.IsDebugEnabled) logger.Debug("End GetProjectConfiguration_Internal");
            return new GeoProjectConfiguration_Extended(pGeoProject, first.GUID, extFilter, extFilterInit, first.PrintProfile_Internal, mapView);
        }

        // the smallest extent holding both; a filter of its own that is not stored
        private GeoExtentFilter UnionExtent(GeoExtentFilter pSum, GeoExtentFilter pFilter)
        {
            if (pFilter == null) return pSum;
            if (pSum == null)
                return new GeoExtentFilter(this, "", pFilter.Name, pFilter.MinX, pFilter.MaxX, pFilter.MinY, pFilter.MaxY);
            return new GeoExtentFilter(this, "", "generated", Math.Min(pSum.MinX, pFilter.MinX), Math.Max(pSum.MaxX, pFilter.MaxX),
                Math.Min(pSum.MinY, pFilter.MinY), Math.Max(pSum.MaxY, pFilter.MaxY));
        }

        // progress of long runs (Export)
        public delegate void GeoProcessingHandler(object sender, GeoProcessingArgs e);

        public class GeoProcessingArgs : EventArgs
        {
            public GeoProcessingArgs(int pPercent, int pMainTopicCode, string pMainTopic, int pSubTopicCode, string pSubTopic)
            {
                MainTopicCode = pMainTopicCode;
                MainTopic = pMainTopic;
                SubTopic = pSubTopic;
            }

            public int MainTopicCode { get; }
            public string MainTopic { get; }
            public string SubTopic { get; }
        }
    }
}
