/*
 * Wraps a layer permission that carries a separate filter object and exposes that filter only
 * through the interface types. The base permission gets the layer's user-management object, the
 * layer GUID, empty strings and the eight flags; the constructor then keeps the filter in its own
 * field.
 */
using log4net;

namespace bralemex.UserMgmt
{
    internal class GeoLayerPermission_Extended : GeoLayerPermission, IGeoLayerPermission
    {
        private GeoFilter mFilterForInterFaceOnly;

        /// <summary>
        /// Hands back the stored filter cast to its query or extent interface; a null filter, or
        /// one of any other class, yields null.
        /// </summary>
        public IGeoFilter Filter
        {
            get
            {
                if (mFilterForInterFaceOnly == null) return null;
                else if (mFilterForInterFaceOnly is GeoQueryFilter) return (IGeoQueryFilter)mFilterForInterFaceOnly;
                else if (mFilterForInterFaceOnly is GeoExtentFilter) return (IGeoExtentFilter)mFilterForInterFaceOnly;
                else return null;
            }
        }

        internal GeoLayerPermission_Extended(GeoLayer pGeoLayer, string pGUID, string pGroupGUID, GeoFilter pFilterForInterFaceOnly,
            bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete, bool pModifyGeometry)
            : base(pGeoLayer.mUserMgmt, pGeoLayer.GUID, "", "", "", pView, pSelect, pQueryAttr, pQueryMetaInfo,
                pCreate, pModify, pDelete, pModifyGeometry)   
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
            mFilterForInterFaceOnly = pFilterForInterFaceOnly;
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
        }

        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoLayerPermission_Extended));
    }
}
