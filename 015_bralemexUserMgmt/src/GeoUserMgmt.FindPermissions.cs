using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Config;


namespace bralemex.UserMgmt
{
    /// <summary>
    /// API-Class, provides access to the database logic. 
    /// It encapsulates most of the internal logic.
    /// </summary>
    public partial class GeoUserMgmt
    {
        internal GeoBaseMapPermission[] FindBaseMapPermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindBaseMapPermissions_Internal:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            // The group is passed through without a null check, and an empty result gives an empty
            // array rather than an exception.
            IDictionary<string, GeoBaseMapPermission> baseMapPerms = GeoConnector.FindGeoBaseMapPermissions(null, pGroup, "");

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindBaseMapPermissions_Internal: found " + baseMapPerms.Count);
            }
            return baseMapPerms.Values.ToArray<GeoBaseMapPermission>();
        }
    
        /// <summary>
        /// finds the <see cref="GeoFeatureClassPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoFeatureClassPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoFeatureClassPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoFeatureClassPermission[] FindFeatureClassPermissions(GeoGroup pGroup)
        {          
            // Each public method opens the connection, delegates to its _Internal method, and
            // always closes the connection in finally, even when the lookup throws. The _Internal
            // methods expect the connection to be open already, so they can be combined within a
            // single opened scope.
            try
            {
                CheckDBConnection();
                return FindFeatureClassPermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// finds the <see cref="GeoTablePermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoTablePermission"/>s</param>
        /// <returns>an array with the <see cref="GeoTablePermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoTablePermission[] FindTablePermissions(GeoGroup pGroup)
        {            
            try
            {
                CheckDBConnection();
                return FindTablePermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// finds the <see cref="GeoBaseMap"/> with this GUID
        /// </summary>
        /// <param name="pGUID">the GUID of the BaseMap to find</param>
        /// <returns>the BaseMap found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoBaseMap FindBaseMapByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindBaseMapByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoBaseMap FindBaseMapByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindBaseMapByGUID_Internal");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // Null and empty GUIDs are rejected with A_NULLREFERENCE before any query runs. This
            // keeps an empty GUID from being sent as a search value.
            if ((pGUID == null) || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }
            // The lookup is by GUID. When more than one entry comes back, only the first value of
            // the dictionary is returned.
            IDictionary<string, GeoBaseMap> map = GeoConnector.FindGeoBaseMaps(null, "", "", pGUID, null, true);

            if (map.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindBaseMapByGUID_Internal -> not found");
                }
                throw new GeoException(GeoException.BM_NOT_FOUND, pGUID);
            }
            else
            {
                // The order of dictionary values is not guaranteed, so this relies on a GUID
                // matching at most one entry.
                return map.Values.First<GeoBaseMap>();
            }

            
        }

        /// <summary>
        /// Finds the Layer with this GUID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoLayer"/>-Object, if a Layer with this GUID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoLayer FindLayerByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindLayerByGUID_Internal(pGUID, false);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// Finds the Layer with this GUID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoLayer"/>-Object, if a Layer with this GUID was found </returns>
        /// <exception cref="GeoException"></exception>
        internal GeoLayer FindLayerByGUID_Internal(String pGUID, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindLayerByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // Null and empty GUIDs are rejected here, as in the base map lookup.
            if ((pGUID == null) || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            IDictionary<string, GeoLayer> tLayers = GeoConnector.FindGeoLayers(null, "", "", pGUID, "", "", null, false);

            if (tLayers.Count == 0 )
            {
                
                // The flag is passed on to the exception, so the caller decides whether a layer
                // that is not found is logged as an error or only as info.
                throw new GeoException(GeoException.L_NOT_FOUND, pGUID, bLogNotFoundErrorMessageAsInfo);
            }


            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindLayerByGUID");
            }
            return tLayers.Values.First<GeoLayer>();
        }

        /// <summary>
        /// Finds the <see cref="GeoFeatureClassPermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoFeatureClassPermission"/>-Object if a FCP with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoFeatureClassPermission FindFeatureClassPermissionByGUID(string pGUID)
        {            
                try
                {
                    CheckDBConnection();
                    return FindFeatureClassPermissionByGUID_Internal(pGUID);
                }
                finally
                {
                    CloseDBConnection();
                }
         }

        internal GeoFeatureClassPermission FindFeatureClassPermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindFeatureClassPermissionByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // This lookup does not check the GUID first; a null or empty GUID goes straight to the
            // connector. Whatever comes back, an empty result throws FCP_NOT_FOUND.
            IDictionary<string, GeoFeatureClassPermission> fcs = GeoConnector.FindGeoFeatureClassPermissions(null, null, pGUID, "");

            if (fcs.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindFeatureClassPermissionByGUID->not found");
                }
                throw new GeoException(GeoException.FCP_NOT_FOUND, pGUID);
            }
            
            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindFeatureClassPermissionByGUID->found");
            }

            return fcs.Values.First<GeoFeatureClassPermission>();
        }

        /// <summary>
        /// Finds the <see cref="GeoTablePermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoTablePermission"/>-Object if a TP with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoTablePermission FindTablePermissionByGUID(string pGUID)
        {            
                try
                {
                    CheckDBConnection();
                    return FindTablePermissionByGUID_Internal(pGUID);
                }
                finally
                {
                    CloseDBConnection();
                }        
        }

        internal GeoTablePermission FindTablePermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindTablePermissionByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // As with feature class permissions, the GUID is not validated; an empty result throws
            // TP_NOT_FOUND.
            IDictionary<string, GeoTablePermission> tps = GeoConnector.FindGeoTablePermissions(null, null, pGUID, "");

            if (tps.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindTablePermissionByGUID->not found");
                }
                throw new GeoException(GeoException.TP_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindTablePermissionByGUID-found");
            }

            return tps.Values.First<GeoTablePermission>();
        }
        
        /// <summary>
        /// Finds the <see cref="GeoTemplatePermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoTemplatePermission"/>-Object if a TEP with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoTemplatePermission FindTemplatePermissionByGUID(string pGUID)
        {       
            try
            {
                CheckDBConnection();
                return FindTemplatePermissionByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoTemplatePermission FindTemplatePermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindTemplatePermissionByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // The GUID is not validated here; an empty result throws TEP_NOT_FOUND.
            IDictionary<string, GeoTemplatePermission> tps = GeoConnector.FindGeoTemplatePermissions(null, null, pGUID);

            if (tps.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindTemplatePermissionByGUID->not found");
                }
                throw new GeoException(GeoException.TEP_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindTemplatePermissionByGUID-found");
            }

            return tps.Values.First<GeoTemplatePermission>();
        }
        /// <summary>
        /// Finds the <see cref="GeoLayerPermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoLayerPermission"/>-Object if a LP with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoLayerPermission FindLayerPermissionByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindLayerPermissionByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        private GeoLayerPermission FindLayerPermissionByGUID_Internal(string pGUID)
        {
                // Not-found cases are logged as errors by default.
                return FindLayerPermissionByGUID_Internal(pGUID, false);
        }

        private GeoLayerPermission FindLayerPermissionByGUID_Internal(string pGUID,Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindLayerPermissionByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // The not-found logging flag goes to both the connector and the exception, so both
            // report a missing permission at the same log level.
            IDictionary<string, GeoLayerPermission> lps = GeoConnector.FindGeoLayerPermissions(null, null, pGUID, "",bLogNotFoundErrorMessageAsInfo);

            if (lps.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindLayerPermissionByGUID->not found");
                }
                throw new GeoException(GeoException.LP_NOT_FOUND, pGUID, bLogNotFoundErrorMessageAsInfo);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindLayerPermissionByGUID->found");
            }

            return lps.Values.First<GeoLayerPermission>();
        }
        /// <summary>
        /// finds the <see cref="GeoLayerPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoLayerPermission "/>s</param>
        /// <returns>an array with the <see cref="GeoLayerPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoLayerPermission[] FindLayerPermissions(GeoGroup pGroup)
        {           
            try
            {
                CheckDBConnection();
                return FindLayerPermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
            
        }

        /// <summary>
        /// finds the <see cref="GeoLayerPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoLayerPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoLayerPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoLayerPermission[] FindLayerPermissions_Internal(GeoGroup pGroup)
        {
                    // Not-found cases are logged as errors by default.
                    return FindLayerPermissions_Internal(pGroup,false);
        }

        /// <summary>
        /// finds the <see cref="GeoLayerPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoLayerPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoLayerPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoLayerPermission[] FindLayerPermissions_Internal(GeoGroup pGroup, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindLayerPermissions:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoLayerPermission> UMgroups = GeoConnector.FindGeoLayerPermissions(null, pGroup, "", "", bLogNotFoundErrorMessageAsInfo);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + UMgroups.Count + " GeoLayerPermission(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GeoLayerPermission");
            }
            return UMgroups.Values.ToArray<GeoLayerPermission>();
        }

        /// <summary>
        /// finds the <see cref="GeoLayerPermission"/>s matching this filter GUID
        /// </summary>
        /// <param name="pFilterGUID">the filter GUID to filter the<see cref="GeoLayerPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoLayerPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoLayerPermission[] FindLayerPermissions_Internal(String pFilterGUID)
        {
            // Not-found cases are logged as errors by default.
            return FindLayerPermissions_Internal(pFilterGUID, false);
        }

        /// <summary>
        /// finds the <see cref="GeoLayerPermission"/>s matching this filter GUID
        /// </summary>
        /// <param name="pFilterGUID">the filter GUID to filter the<see cref="GeoLayerPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoLayerPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoLayerPermission[] FindLayerPermissions_Internal(String pFilterGUID,Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindLayerPermissions_Internal");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup FilterGUID: " + pFilterGUID);
            }

            // A null filter is turned into an empty string, so the connector always receives a
            // non-null string.
            if (((pFilterGUID == null) || (pFilterGUID.Equals(""))))
                pFilterGUID = "";

            // The group and GUID arguments are left empty, so only the filter GUID narrows this
            // search.
            IDictionary<string, GeoLayerPermission> UMgroups =
                      GeoConnector.FindGeoLayerPermissions(null, null, "", pFilterGUID, bLogNotFoundErrorMessageAsInfo);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + UMgroups.Count + " GeoLayerPermission(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GeoLayerPermission");
            }
            return UMgroups.Values.ToArray<GeoLayerPermission>();
        }


        /// <summary>
        /// Finds the Field with this GUID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoField"/>-Object, if a Field with this GUID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoField FindFieldByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindFieldByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoField FindFieldByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindFieldByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // Null and empty GUIDs are rejected here, as in the base map lookup.
            if ((pGUID == null) || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            IDictionary<string, GeoField> tFields = GeoConnector.FindGeoFields(null, "", "", pGUID, null, true);

            if (tFields.Count == 0)
            {

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindField not found");
                }

                throw new GeoException(GeoException.GF_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindField found");
                }
            }

            return tFields.Values.First<GeoField>();
        }

        /// <summary>
        /// Finds the <see cref="GeoFieldPermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoFieldPermission"/>-Object if a GeoFieldPermission with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoFieldPermission FindFieldPermissionByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindFieldPermissionByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoFieldPermission FindFieldPermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindFieldPermissionByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // The GUID is not validated; an empty result throws GFP_NOT_FOUND.
            IDictionary<string, GeoFieldPermission> tps = GeoConnector.FindGeoFieldPermissions(null, null, pGUID);

            if (tps.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindFieldPermissionByGUID->not found");
                }
                throw new GeoException(GeoException.GFP_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindFieldPermissionByGUID->found");
            }

            return tps.Values.First<GeoFieldPermission>();
        }

        /// <summary>
        /// finds the <see cref="GeoFieldPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoFieldPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoFieldPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoFieldPermission[] FindFieldPermissions(GeoGroup pGroup)
        {
            try
            {
                CheckDBConnection();
                return FindFieldPermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoFieldPermission[] FindFieldPermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindFieldPermissions:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoFieldPermission> UMgroups = GeoConnector.FindGeoFieldPermissions(null, pGroup, "");

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + UMgroups.Count + " GeoGroup(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindFieldPermissions_Internal");
            }
            return UMgroups.Values.ToArray();
        }

        /// <summary>
        /// Finds the <see cref="GeoMapViewPermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoMapViewPermission"/>-Object if a MVP with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoMapViewPermission FindMapViewPermissionByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindMapViewPermissionByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoMapViewPermission FindMapViewPermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindMapViewPermissionByGUID_Internal");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // The GUID is not validated; an empty result throws MVP_NOT_FOUND.
            IDictionary<string, GeoMapViewPermission> mvps = GeoConnector.FindGeoMapViewPermissions(null, null, pGUID);

            if (mvps.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindMapViewPermissionByGUID_Internal->not found");
                }
                throw new GeoException(GeoException.MVP_NOT_FOUND, pGUID);
            }
            return mvps.Values.First<GeoMapViewPermission>();
        }

        /// <summary>
        /// finds the <see cref="GeoMapViewPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoMapViewPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoMapViewPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoMapViewPermission[] FindMapViewPermissions(GeoGroup pGroup)
        {
            try
            {
                CheckDBConnection();
                return FindMapViewPermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoMapViewPermission[] FindMapViewPermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindMapViewPermissions_Internal:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoMapViewPermission> mvps = GeoConnector.FindGeoMapViewPermissions(null, pGroup, "");
            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindMapViewPermissions_Internal");
            }
            return mvps.Values.ToArray<GeoMapViewPermission>();
        }

        /// <summary>
        /// Finds the <see cref="GeoMapPermission"/> with this ID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>A <see cref="GeoMapPermission"/>-Object if a MapPermission with this ID was found </returns>
        /// <exception cref="GeoException"></exception>
        public GeoMapPermission FindMapPermissionByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindMapPermissionByGUID_Internal(pGUID,false);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoMapPermission FindMapPermissionByGUID_Internal(string pGUID, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindMapPermissionByGUID_Internal");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring: " + pGUID);
            }

            // Unlike the layer lookup, the not-found exception below is thrown without the flag,
            // which is only passed to the connector.
            IDictionary<string, GeoMapPermission> mapPs = GeoConnector.FindGeoMapPermissions(null, null, pGUID, null, bLogNotFoundErrorMessageAsInfo);

            if (mapPs.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End FindMapPermissionByGUID_Internal->not found");
                }

                throw new GeoException(GeoException.MP_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindMapPermissionByGUID_Internal->found");
            }

            return mapPs.Values.First<GeoMapPermission>();
        }

        /// <summary>
        /// finds the <see cref="GeoMapPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoMapPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoMapPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoMapPermission[] FindMapPermissions(GeoGroup pGroup)
        {
            try
            {
                CheckDBConnection();
                return FindMapPermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        public GeoMapPermission[] FindMapPermissions(GeoQueryFilter pFilter)
        {
            try
            {
                CheckDBConnection();
                return FindMapPermissions_Internal(pFilter, false);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoMapPermission[] FindMapPermissions_Internal(GeoGroup pGroup)
        {
                // Not-found cases are logged as errors by default.
                return FindMapPermissions_Internal(pGroup,false);
        }

        /// <summary>
        /// finds the <see cref="GeoMapPermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoMapPermission"/>s</param>
        /// <returns>an array with the <see cref="GeoMapPermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoMapPermission[] FindMapPermissions_Internal(GeoGroup pGroup, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindMapPermissions_Internal:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoMapPermission> mapPs = GeoConnector.FindGeoMapPermissions(null, pGroup, "", null, bLogNotFoundErrorMessageAsInfo);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + mapPs.Count + " GeoMapPermission(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindMapPermissions_Internal");
            }
            return mapPs.Values.ToArray<GeoMapPermission>();
        }

        internal GeoMapPermission[] FindMapPermissions_Internal(GeoQueryFilter pFilter, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindMapPermissions_Internal:pFilter");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchFilter: " + (pFilter == null ? "<null>" : pFilter.GUID));
            }

            // The group and GUID are left empty, so only the query filter narrows this search.
            IDictionary<string, GeoMapPermission> mapPs = GeoConnector.FindGeoMapPermissions(null, null, "", pFilter, bLogNotFoundErrorMessageAsInfo);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + mapPs.Count + " GeoMapPermission(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindMapPermissions_Internal");
            }
            return mapPs.Values.ToArray<GeoMapPermission>();
        }

        internal GeoFeatureClassPermission[] FindFeatureClassPermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindFeatureClassPermissions:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            // The group is passed through without a null check, and an empty result gives an empty
            // array.
            IDictionary<string, GeoFeatureClassPermission> fcps = GeoConnector.FindGeoFeatureClassPermissions(null, pGroup, "", "");

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + fcps.Count + " FeatureClassPermission(s)");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindFeatureClassPermission");
            }
            return fcps.Values.ToArray<GeoFeatureClassPermission>();
        }

        internal GeoTablePermission[] FindTablePermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindTablePermissions:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoTablePermission> tps = GeoConnector.FindGeoTablePermissions(null, pGroup, "", "");

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindTablePermissions:pGroup->" + tps.Count);
            }
            return tps.Values.ToArray();
        }

        /// <summary>
        /// finds the <see cref="GeoTemplatePermission"/> assigned to this <see cref="GeoGroup"/>
        /// </summary>
        /// <param name="pGroup">the <see cref="GeoGroup"/> to filter the<see cref="GeoTemplatePermission"/>s</param>
        /// <returns>an array with the <see cref="GeoTemplatePermission"/>s</returns>
        /// <exception cref="GeoException"></exception>
        public GeoTemplatePermission[] FindTemplatePermissions(GeoGroup pGroup)
        {            
            try
            {
                CheckDBConnection();
                return FindTemplatePermissions_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoTemplatePermission[] FindTemplatePermissions_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindTemplatePermissions:pGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchGroup: " + (pGroup == null ? "<null>" : pGroup.GUID));
            }

            IDictionary<string, GeoTemplatePermission> tps = GeoConnector.FindGeoTemplatePermissions(null, pGroup, "");

            if (logger.IsInfoEnabled)
            {
                logger.Info("End FindTemplatePermission");
            }
            return tps.Values.ToArray<GeoTemplatePermission>();
        }

        /// <summary>
        /// Finds a <see cref="GeoConfigurationItem"/> with this GUID from the metadata database
        /// </summary>
        /// <param name="pGUID">the GUID to look for</param>
        /// <returns>The <see cref="GeoConfigurationItem"/> Object with this GUID if found</returns>
        /// <exception cref="GeoException"></exception>
        public GeoConfigurationItem FindConfigurationItemByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindConfigurationItemByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoConfigurationItem FindConfigurationItemByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindConfigurationItemByGUID");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GUID: " + pGUID);
            }

            // A null or empty GUID is rejected. The rejected value itself is given as the
            // exception argument here, not a parameter name.
            if (pGUID == null || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, pGUID);
            }
            // Category and key are left empty, so only the GUID narrows this search.
            IDictionary<string, GeoConfigurationItem> cis = GeoConnector.FindGeoConfigurationItems("", "", pGUID);

            if (cis.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End GeoConfigurationItem->not found");
                }
                throw new GeoException(GeoException.CI_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GeoConfigurationItem->found");
            }
            return cis.Values.First<GeoConfigurationItem>();
        }

        /// <summary>
        /// Finds the <see cref="GeoConfigurationItem"/>s with this category and key from the metadata database
        /// </summary>
        /// <param name="pCategory">the category for the <see cref="GeoConfigurationItem"/>s to find</param>
        /// <param name="pKey">the key for the <see cref="GeoConfigurationItem"/>s to find</param>
        /// <returns>an array with the <see cref="GeoConfigurationItem"/>s found</returns>
        /// <exception cref="GeoException"></exception>
        public GeoConfigurationItem[] FindConfigurationiItems(string pCategory, string pKey)
        {
            try
            {
                CheckDBConnection();
                return FindConfigurationiItems_Internal(pCategory, pKey);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoConfigurationItem[] FindConfigurationiItems_Internal(string pCategory, string pKey)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindConfigurationiItems");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring Category: " + pCategory);
                logger.Debug("Searchstring Key: " + pKey);
            }

            // An empty or null category or key is widened to "*", so omitting either one matches
            // every value of that part. For example, ("gis", null) searches with ("gis", "*").
            if ((pCategory == null) || pCategory.Equals(""))
                pCategory = "*";
            if ((pKey == null) || pKey.Equals(""))
                pKey = "*";


            IDictionary<string, GeoConfigurationItem> cis = GeoConnector.FindGeoConfigurationItems(pCategory, pKey,"");

            if (logger.IsDebugEnabled)
            {
                logger.Debug("return " + cis.Count + " GeoConfigurationitems");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GeoConfigurationItems");
            }
            return cis.Values.ToArray<GeoConfigurationItem>();
        }

        /// <summary>
        /// creates a <see cref="GeoGroup"/>-Object, stores it in the metadata database and returns it
        /// </summary>
        /// <param name="pName">the name of the group to create</param>
        /// <param name="pDescription">the description for the group to create</param>
        /// <returns>the created <see cref="GeoGroup"/>-Object</returns>
        /// <exception cref="GeoException"></exception>
        public GeoGroup CreateGroup(string pName, string pDescription)
        {
            try
            {
                CheckDBConnection();
                return CreateGroup_Internal(pName, pDescription, null);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creates a <see cref="GeoGroup"/>-Object, stores it in the metadata database and returns it
        /// </summary>
        /// <param name="pName">the name of the group to create</param>
        /// <param name="pDescription">the description for the group to create</param>
        /// <param name="pParentGroup">the parent-group for the group to create</param>
        /// <returns>the created <see cref="GeoGroup"/>-Object</returns>
        /// <exception cref="GeoException"></exception>
        public GeoGroup CreateGroup(string pName, string pDescription, GeoGroup pParentGroup)
        {
            try
            {
                CheckDBConnection();
                return CreateGroup_Internal(pName, pDescription, pParentGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoGroup CreateGroup_Internal(string pName, string pDescription, GeoGroup pParentGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start CreateGroup");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
                logger.Debug("Description: " + pDescription);
                if (pParentGroup == null)
                {
                    logger.Debug("ParentGroup: " + "<null>");
                }
                else
                {
                    logger.Debug("ParentGroup: " + pParentGroup.Name);
                }
                logger.Debug("Name: " + pName);
            }

            // Null and empty names are both rejected with A_NULLREFERENCE.
            if (pName == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group-Name");
            }
            if (pName.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group-Name");
            }
            // Duplicate check by name: if any group is found under this name, the call throws
            // G_DUPLICATE_NAME_FOUND. Group names, unlike map names, are passed on without
            // changing their case.
            if (FindGroups_Internal(pName, "").Length > 0)
            {
                throw new GeoException(GeoException.G_DUPLICATE_NAME_FOUND, pName);
            }

            GeoGroup tUMG = new GeoGroup(this, pName, pDescription);

            // The parent is only set when one is given, so a group created without a parent keeps
            // the default value of ParentGroup_Internal.
            if (pParentGroup != null)
            {
                tUMG.ParentGroup_Internal = pParentGroup;
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End CreateGroup");
            }
            return tUMG;
        }

        /// <summary>
        /// creates a <see cref="GeoMap"/>-Object, stores it in the metadata database and returns it
        /// </summary>
        /// <param name="pName">the name of the map to create</param>
        /// <param name="pDescription">the description for the map to create</param>
        /// <returns>the created <see cref="GeoMap"/>-Object</returns>
        /// <exception cref="GeoException"></exception>
        public GeoMap CreateMap(string pName, string pDescription)
        {
            try
            {
                CheckDBConnection();
                // The name is lower-cased before the duplicate check and the creation. Map names
                // are therefore stored in lower case, and "Roads" and "roads" count as the same
                // name. A null name passes through the null-conditional operator and is rejected
                // inside CreateMap_Internal.
                return CreateMap_Internal(pName?.ToLower(), pDescription);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creates a <see cref="GeoMap"/>-Object, stores it in the metadata database and returns it
        /// </summary>
        /// <param name="pName">the name of the map to create</param>
        /// <param name="pDescription">the description for the map to create</param>
        /// <returns>the created <see cref="GeoMap"/>-Object</returns>
        /// <exception cref="GeoException"></exception>
        internal GeoMap CreateMap_Internal(string pName, string pDescription)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start CreateMap");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            if (pName == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Geomap:Name");
            }
            if (pName.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Geomap:Name");
            }
            // Duplicate check by name: if any map is found under this name, the call throws
            // M_DUPLICATE_NAME_FOUND and no map is created. CreateMap lower-cases the name before
            // this point, but callers of this internal method must do that themselves for the
            // check to match.
            if (FindMaps_Internal(pName, "").Length > 0)
            {
                throw new GeoException(GeoException.M_DUPLICATE_NAME_FOUND, pName);
            }

            GeoMap tMap = new GeoMap(this, pName, pDescription);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End CreateMap");
            }
            return tMap;
        }

        /// <summary>
        /// creates a <see cref="GeoConfigurationItem"/>-Object, stores it in the metadata database and returns it
        /// </summary>
        /// <param name="pCategory">the category of the new <see cref="GeoConfigurationItem"/></param>
        /// <param name="pKey">the key of the new<see cref="GeoConfigurationItem"/></param>
        /// <param name="pValue">the value of the new <see cref="GeoConfigurationItem"/></param>
        /// <returns>the created <see cref="GeoConfigurationItem"/>-Object</returns>
        /// <exception cref="GeoException"></exception>
        public GeoConfigurationItem CreateConfigurationItem(string pCategory, string pKey, string pValue)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start CreateConfigurationItem");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Category: " + pCategory);
                logger.Debug("Key: " + pKey);
                logger.Debug("Value: " + pValue);
            }
            // Category and key are checked before the connection is opened, so a null or empty
            // argument throws A_NULLREFERENCE without any database round trip. The finally block
            // below is not reached in that case, which keeps the open and close calls paired.
            if (pCategory == null || pCategory.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoConfigurationItem:Category");
            }
            if (pKey == null || pKey.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoConfigurationItem:Key");
            }
            // The connection is opened only after the argument checks, and it is closed on every
            // path, including when the duplicate check throws.
            try
            {
                CheckDBConnection();
                // A duplicate check that also runs the wildcard rule: the category and key were
                // already checked to be non-empty above, so they go to the lookup as exact values
                // and are never widened to "*". An existing item with the same category and key
                // makes this throw CI_DUPLICATE_KEY_FOUND, with the pair reported as
                // "category#key".
                if (FindConfigurationiItems_Internal(pCategory, pKey).Length > 0)
                {
                    throw new GeoException(GeoException.CI_DUPLICATE_KEY_FOUND, pCategory + "#" + pKey);
                }
                GeoConfigurationItem tCon = new GeoConfigurationItem(this, pCategory, pKey);
                // A null or empty value is not written to the item; the new item keeps whatever
                // Value its constructor gave it.
                if (pValue != null && !pValue.Equals(""))
                {
                    tCon.Value = pValue;
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End CreateConfigurationItem");
                }
                return tCon;
            }
            finally
            {
                CloseDBConnection();
            }
        }
    }
}
