namespace bralemex.UserMgmt;

using System.Linq;
using bralemex;

/// <summary>
/// GeoFeatureClassPermission that carries its filter for the interface.
/// </summary>
internal class GeoFeatureClassPermission_Extended : GeoFeatureClassPermission, IGeoFeatureClassPermission
{
    /// <summary>
    /// The new modifier hides the base class logger, so log entries from this type carry its own
    /// name.
    /// </summary>
    private static readonly new log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoFeatureClassPermission_Extended));

    /// <summary>
    /// The filter object is kept as passed to the constructor for the interface view, while the
    /// base class only stores its GUID.
    /// </summary>
    private readonly GeoFilter mFilterForInterFaceOnly = null;
    
    /// <summary>
    /// Used for load a existing GeoFeatureClassPermission from DB
    /// </summary>
    /// <param name="pGeoFeatureClass">GeoFeatureClass</param>
    /// <param name="pGUID">GUID</param>
    /// <param name="pGroupGUID">GeoGroup-GUID</param>
    /// <param name="pFilterForInterFaceOnly">filter</param>
    /// <param name="pView">is view allowed</param>
    /// <param name="pSelect">is select allowed</param>
    /// <param name="pQueryAttr">is queryAttr allowed</param>
    /// <param name="pQueryMetaInfo">is QueryMetaInfo allowed</param>
    /// <param name="pCreate">is create allowed</param>
    /// <param name="pModify">is modify allowed</param>
    /// <param name="pDelete">is Delete allowed</param>
    internal GeoFeatureClassPermission_Extended(GeoFeatureClass pGeoFeatureClass, string pGUID, string pGroupGUID, GeoFilter pFilterForInterFaceOnly, bool pView,
        bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate,
        bool pModify, bool pDelete)
        : base(pGeoFeatureClass.mUserMgmt, pGeoFeatureClass.GUID, pGUID, pGroupGUID, (pFilterForInterFaceOnly == null) ? "" : pFilterForInterFaceOnly.GUID,
        pView, pSelect, pQueryAttr, pQueryMetaInfo, pCreate, pModify, pDelete)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GUID");
        }
        this.mFilterForInterFaceOnly = pFilterForInterFaceOnly;
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GUID");
        }
    }

    /// <summary>
    /// To get the filter
    /// </summary>
    public IGeoFilter Filter 
    {
        get 
        {
            // Only query and extent filters are exposed. Any other filter type is returned as
            // null, just like no filter. The object cast lets the code convert to the interface
            // types even where the compiler cannot see that the filter implements them.
            if (this.mFilterForInterFaceOnly == null)
            {
                return null;
            }
            else if (this.mFilterForInterFaceOnly is GeoQueryFilter)
            {
                return (IGeoQueryFilter)(object)this.mFilterForInterFaceOnly;
            }
            else if (this.mFilterForInterFaceOnly is GeoExtentFilter)
            {
                return (IGeoExtentFilter)(object)this.mFilterForInterFaceOnly;
            }
            else
            {
                //Should not occur
                return null;
            }
        }
    }
}
