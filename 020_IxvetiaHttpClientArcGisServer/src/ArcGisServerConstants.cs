/*
 * Holds the error codes, URL path segments, service type names and query-parameter lists that
 * ArcGisServerUrlHelper uses to normalise and take apart ArcGIS REST URLs. Service type names are
 * lowercased before they are compared, so their casing here does not affect matching.
 */
namespace Ixvetia.HttpClient.ArcGisServer
{
	public static class ArcGisServerConstants
	{
		/// <summary>
		/// These codes are static readonly rather than const, so they cannot be used as switch case
		/// labels; compare them with == instead.
		/// </summary>
		public static readonly int ERR_OK = 0;
		public static readonly int ERR_UNDEFINED_ERROR = -1;
		public static readonly int ERR_UNDEFINED_RESPONSE = 2;
		public static readonly int ERR_JSON_ERROR = 3;
		public static readonly int ERR_JSON_ERROR_MULTI = 6;
		public static readonly int ERR_CUSTOM = 4;

		public static readonly int RET_NO = 0;
		public static readonly int RET_YES = 1;

		// URIs ===========================================================
		// separates the parts of a service path such as "Ordner/Dienst/MapServer"
		public static readonly string SEPERATOR = "/";

		// The ArcGIS URI for the REST services
		public static readonly string REST_SERVICES = "rest/services";

		public static readonly string ARCGIS = "arcgis";

		// The customized "NAME_SYNOUTPUTSERVICE" URIs
		public static readonly string NAME_SYNOUTPUTSERVICE = "SynOutputService";

		public static readonly string NAME_PRINTSERVICE_EN = "print";
		public static readonly string NAME_PRINTSERVICE_DE = "druck";

		public static readonly string MAPSERVER = "MapServer";

		public static readonly string GEOMETRYSERVER = "GeometryServer";

		public static readonly string VECTORTILESERVER = "VectorTileServer";

		public static readonly string FEATURESERVER = "FeatureServer";

		public static readonly string IMAGESERVER = "ImageServer";
		public static readonly string GPSERVER = "GPServer";
		//Network
		public static readonly string NASERVER = "naserver";

		public static readonly string GEOCODESERVER = "geocodeserver";

		// possible url protocolls
		public static string[] PROTOCOLLS = new string[] { "http://", "https://", "ftp://", "ftps://", "notes://", "mailto:", "tel:" };

		/// <summary>
		/// NormaliseUrl strips each of these parameters, matched case-insensitively after "?" or
		/// "&amp;", from the query string before it sorts what remains. For WMTS URLs only
		/// PARAMS_WMTS is stripped instead.
		/// </summary>
		public static string[] PARAMS_ALL = new string[] { "VERSION", "REQUEST", "SERVICE", "LAYERS", "STYLES", "CRS", "SRS", 
			"BBOX", "WIDTH", "HEIGHT", "FORMAT", "TRANSPARENT", "QUERY_LAYERS", "INFO_FORMAT", "TYPENAME", "FILTER", "X", "Y", "I", "J" };

		public static string[] PARAMS_WMTS = new string[] { "VERSION", "REQUEST", "SERVICE" };

	}
}
