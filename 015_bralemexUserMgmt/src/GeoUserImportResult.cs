/*
 * Holds the outcome of importing one user, and declares the int-backed enums for data sources,
 * permission bits, filters, logging actions, spatial relations, templates and import outcomes.
 */
namespace bralemex.UserMgmt
{
    public class GeoUserImportResult
    {
        public GeoUser User { get; set; }
        public GeoUserImportStatus Status { get; set; }
        /// <summary>
        /// A public field rather than a property, unlike User and Status.
        /// </summary>
        public string Infomessage;
    }
	public enum GeoDataSourceType : int
	{
		PGDB = 1,
		FGDB = 2,
		SDE= 3,
		SHAPE = 4,
		JDBC = 5,
		// any type (no filter on the type)
		Undefined = 0, Unknown = Undefined, none = Undefined, ALL = Undefined
	}
    public enum GeoFeatureClassPermissionType : int
    {
        /// <summary>
        /// Each right is its own bit, so rights combine by bitwise OR; View, Select and
        /// QueryAttribute together give 7.
        /// </summary>
        View = 1,
        Select = 2,
        QueryAttribute = 4,
        QueryMetaInfo = 8,
        CreateObject = 16,
        ModifyObject = 32,
        DeleteObject = 64
    }
    public enum GeoFilterType : int
    {
        QueryFilter = 1,
        SpatialFilter = 2,
        ExtentFilter = 3,
        // any type (no filter on the type)
        Undefined = 0, All = Undefined
    }
    public enum GeoLayerPermissionType : int
    {
        View = 1,
        Select = 2,
        QueryAttribute = 4,
        QueryMetaInfo = 8,
        CreateObject = 16,
        ModifyObject = 32,
        DeleteObject = 64,
        /// <summary>
        /// Same bit values as the feature class and table rights, with ModifyGeometry added as bit
        /// 128.
        /// </summary>
        ModifyGeometry = 128
    }
    public enum GeoLoggingActionType : int
    {
        Registration = 1,
        Activation = 2,
        ProjectActivation = 3,
        PasswortChange = 4,
        PasswortForgotten = 5,
        Deactivation = 6,
        MasterDataUpdate = 7
    }
    public enum GeoSpatialFilterRelation : int
    {
        Inersects = 1,
        EnvelopeIntersects = 2,
        Touches = 4,
        Overlaps = 5,
        Crosses = 6,
        Within = 7,
        Contains = 8
    }
    public enum GeoTablePermissionType : int
    {
        View = 1,
        Select = 2,
        QueryAttribute = 4,
        QueryMetaInfo = 8,
        CreateObject = 16,
        ModifyObject = 32,
        DeleteObject = 64
    }
    public enum GeoTemplateType : int
    {
        ePaper = 1,
        Plot = 2,
        Export = 3,
        // any type (no filter on the type)
        eNone = 0, None = eNone, Unknown = eNone
    }

    public enum GeoUserImportStatus : int
    {
        Updated = 1,
        Inserted = 2,
        Error = 3,
        NoAction = 4
    }
}
