/*
 * Supplies the fixed strings used to find, name and check parts of project XML (root synxml) and
 * application-configuration XML. These are element and attribute names, XPath paths and path
 * pieces, schema annotation markers, file endings, message fragments and two patterns, all held as
 * static fields of one class with no methods and no instance state. Most fields are literals.
 * ELEMENT_SEARCH_SYN_EQUALS, the four map-collection child paths and
 * ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS are built from fields declared above them, while
 * RESTRICTION_PATTERN_COLOUR and MultilineDisplayString come from other types; all of this happens
 * during type initialization, which finishes before any field is read. Many fields share one text,
 * such as name or layer, yet each is a separate field, so changing one leaves its twins unchanged.
 * The using directive serves Environment, the source of the display line break.
 */
using System;

namespace Ixvetia.XmlModel.Bralemex
{
    /// <summary>
    /// Every value here is static readonly rather than const. Callers in other assemblies therefore
    /// read the current value at run time, so they pick up a change without being recompiled. Paths
    /// that start with "//" match at any depth. Paths that start with "/synxml" or another
    /// root match only when the document has that root element. The XPath calls pass no namespace
    /// manager, so no value that a caller uses carries the "bralemex:" prefix (those that nothing
    /// uses keep it), and a name that is compared with or given to an element, or that callers put
    /// after a path step, is the bare local name of the element it selects.
    /// </summary>
    public class BralemexSchemaConstants
    {
        #region SchemaAttribute 

        /// <summary>
        /// The angle brackets keep this marker apart from every element and attribute name in the
        /// class, because an XML name cannot contain '&lt;'. A test against it therefore never
        /// collides with a real name.
        /// </summary>
        public static readonly string MultipleValuesString = "<Multi>";

        #region SchemaAttributeLiteralProperty: SCHEMA_APPLICATION_CONFIGURATION, SCHEMA_PROJECT_CONFIGURATION, SCHEMA_NAMESPACE

        /// <summary>
        /// This is the local name of a root element, without the "bralemex:" prefix.
        /// </summary>
        public static readonly string SCHEMA_APPLICATION_CONFIGURATION = "application-configuration";

        /// <summary>
        /// Like SCHEMA_APPLICATION_CONFIGURATION, this is a bare name with no leading slash. To
        /// test it as the root in XPath, '/' must go in front, giving '/project-configuration'.
        /// </summary>
        public static readonly string SCHEMA_PROJECT_CONFIGURATION = "project-configuration";

        /// <summary>
        /// The project XML is read without a namespace manager, so names and paths here need no
        /// "bralemex:" prefix; a value that still carries it matches nothing.
        /// </summary>
        public static readonly string SCHEMA_NAMESPACE = "http://www.adv-online.de/namespaces/bralemex/schema/applicationconfiguration";

        #endregion // SchemaAttributeLiteralProperty: SCHEMA_APPLICATION_CONFIGURATION, SCHEMA_PROJECT_CONFIGURATION, SCHEMA_NAMESPACE


        /// <summary>
        /// A '//' path returns its matches in document order. With two rest-geolocator-service
        /// elements under different parents, SelectNodes yields both and SelectSingleNode only the
        /// first. Most values in this run are '//' plus one element name, and that name appears
        /// bare among the ELEMENT_SEARCH_ fields; here, for example,
        /// ELEMENT_SEARCH_GEOLOCATOR_SERVICE holds rest-geolocator-service.
        /// </summary>
        public static readonly string SEARCH_REST_GEOLOCATOR_SERVICE = "//rest-geolocator-service";
        public static readonly string SEARCH_REST_NETWORK_SERVICE = "//rest-network-service";
        /// <summary>
        /// Same text as ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_OVERVIEW. Each step must be a direct
        /// child of the one before, so an overview that is not directly below map-elements, or a
        /// map-elements that is not directly below webgis, is not selected. '//overview' would find
        /// it anywhere.
        /// </summary>
        public static readonly string SEARCH_MAPELEMENTS_OVERVIEW = "/synxml/webgis/map-elements/overview";
        public static readonly string SEARCH_WFS_SERVICES = "//wfs-services";
        public static readonly string SEARCH_OGC_MAPSERVICE_WMTS = "//ogc-mapservice-wmts";
        public static readonly string SEARCH_OSM_MAPSERVICE = "//osm-mapservice";
        public static readonly string SEARCH_JDBC_MAPSERVICE = "//jdbc-mapservice";
        /// <summary>
        /// XPath name tests compare whole names. '//ogc-mapservice' therefore selects only elements
        /// named exactly ogc-mapservice, never the ogc-mapservice-wmts elements that
        /// SEARCH_OGC_MAPSERVICE_WMTS finds, and the two result sets cannot overlap. The same holds
        /// for the ags-rest- and ags-onpremise- names that differ only after their shared start.
        /// </summary>
        public static readonly string SEARCH_OGC_MAPSERVICE = "//ogc-mapservice";
        public static readonly string SEARCH_BING_MAPSERVICE = "//bing-mapservice";
        public static readonly string SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE = "//ags-onpremise-dynamic-service";
        public static readonly string SEARCH_AGS_REST_GEOMETRYSERVICE = "//ags-rest-geometryservice";
        public static readonly string SEARCH_AGS_REST_GPSERVICE = "//ags-rest-gpservice";
        public static readonly string SEARCH_WMS_SERVICE_DESC = "//bralemex:wms-service-desc";
        public static readonly string SEARCH_AGS_REST_NETWORKSERVICE = "//ags-rest-networkservice";
        public static readonly string SEARCH_AGS_REST_GPPRINTINGTOOLS = "//ags-rest-gpprintingtools";
        public static readonly string SEARCH_AGS_REST_MAPEXPORT_GPSERVICE = "//ags-rest-gpservice['export-map']";
        public static readonly string SEARCH_AGS_ONPREMISE_EPAPER_SERVICE = "//ags-onpremise-epaper-service";
        public static readonly string SEARCH_AGS_ONPREMISE_IMAGE_SERVICE = "//ags-onpremise-image-service";
        public static readonly string SEARCH_AGS_ONPREMISE_EXTRACT_SERVICE = "//ags-onpremise-extract-service";
        public static readonly string SEARCH_AGS_ONPREMISE_PRINT_SERVICE = "//ags-onpremise-print-service";
        public static readonly string SEARCH_AGS_ONPREMISE_MAPEXPORT_SERVICE = "//ags-onpremise-mapexport-service";
        public static readonly string SEARCH_MAPCOLLECTION = "//map-collection";
        /// <summary>
        /// This value is concatenated from SEARCH_MAPCOLLECTION when the type is initialized.
        /// Static field initializers run in textual order, so SEARCH_MAPCOLLECTION must stay
        /// declared above these four lines. If it moved below, it would still be null here and
        /// concatenate as an empty string, leaving "/ags-feature-service" as an absolute
        /// path that silently matches nothing. The "/" step allows only direct children of
        /// map-collection.
        /// </summary>
        public static readonly string SEARCH_AGS_FEATURE_SERVICE = SEARCH_MAPCOLLECTION + "/ags-feature-service";
        public static readonly string SEARCH_AGS_VECTOR_TILE_SERVICE = SEARCH_MAPCOLLECTION + "/ags-vector-tile-service";
        /// <summary>
        /// The value is '//map-collection/ags-onpremise-service'. The map-collection may sit at any
        /// depth, unlike in ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION, which fixes it under
        /// /synxml/webgis/map-elements. The service itself must be a direct child: an
        /// ags-onpremise-service nested one element deeper below map-collection is not selected.
        /// SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE selects a different name and never overlaps with
        /// this path.
        /// </summary>
        public static readonly string SEARCH_AGS_ONPREMISE_SERVICE = SEARCH_MAPCOLLECTION + "/ags-onpremise-service";
        public static readonly string SEARCH_AGS_HOSTED_SERVICE = SEARCH_MAPCOLLECTION + "/ags-hosted-service";
        public static readonly string SEARCH_RIBBONTOOLS = "//bralemex:ribbontools";
        public static readonly string SEARCH_TOOLZOOMIN = "//bralemex:tool-zoom-in";

        #region SchemaAttributeLiteralProperty: SEARCH_SYNEQUALS

        /// <summary>
        /// Despite the SEARCH_ prefix, this is a bare element name without '//', so it can be
        /// compared with a node's name directly. ELEMENT_SEARCH_SYN_EQUALS takes its value from
        /// this field. Searching at any depth needs the prefix added: PATH_TO_ELEMENT +
        /// SEARCH_SYNEQUALS gives '//syn-equals'.
        /// </summary>
        public static readonly string SEARCH_SYNEQUALS = "syn-equals";

        #endregion // SchemaAttributeLiteralProperty: SEARCH_SYNEQUALS


        /// <summary>
        /// Same text as ELEMENT_TOC_CONFIG and as the last step of
        /// ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG. The three are separate fields, so a rename
        /// of the element must touch all three.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_TOC_CONFIG = "toc-config";
        /// <summary>
        /// This is one relative step with a predicate. From the node it is evaluated on, it selects
        /// the child simple-type elements whose name attribute equals cleanup-ags-service exactly.
        /// XPath compares the text case-sensitively, so Cleanup-ags-service is not selected. A
        /// simple-type one level deeper is reached only with '//' in front.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_CLEANUP_AGS_SERVICE = "simple-type[@name='cleanup-ags-service']";

        #region SchemaAttributeLiteralProperty: ELEMENT_PUBLISHERS_PUBLISHER

        /// <summary>
        /// Same text as ELEMENT_SEARCH_PUBLISHER; both are separate fields.
        /// </summary>
        public static readonly string ELEMENT_PUBLISHERS_PUBLISHER = "publisher";

        #endregion // SchemaAttributeLiteralProperty: ELEMENT_PUBLISHERS_PUBLISHER

        public static readonly string ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES = "/synxml/common/wfs-services-namespaces";
        /// <summary>
        /// This is ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES with one more step, so it selects
        /// every namespace child of that element. With three namespace children the result holds
        /// three nodes in document order; with none it is an empty node set.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES_NAMESPACE = "/synxml/common/wfs-services-namespaces/namespace";
        /// <summary>
        /// Without a leading slash, the path is relative to the node it is evaluated on. Evaluated
        /// on the document node, its first step finds the synxml document element, so the result
        /// equals that of '/synxml/common/tables'. Evaluated on the synxml element itself, it looks
        /// for a synxml child and selects nothing. Every other path here that begins with 'synxml/'
        /// follows the same rule.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_TABLES = "synxml/common/tables";
        public static readonly string ELEMENT_SYNXML_COMMON = "/synxml/common";
        /// <summary>
        /// This is relative, like ELEMENT_SYNXML_COMMON_TABLES. Its last step is the name held by
        /// ELEMENT_SEARCH_TABLE, so it selects the table children of the tables element below
        /// common.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_TABLES_TABLE = "synxml/common/tables/table";
        /// <summary>
        /// The last step has the same text as ELEMENT_SEARCH_DEFAULTS_COMMON. Because the path
        /// names defaults in between, it selects /synxml/common/defaults/common and not the
        /// /synxml/common element that ELEMENT_SYNXML_COMMON selects, even though both elements are
        /// named common.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_DEFAULTS_COMMON = "/synxml/common/defaults/common";
        public static readonly string ELEMENT_SYNXML_COMMON_LOCALES = "/bralemex:synxml/bralemex:common/bralemex:locales";
        /// <summary>
        /// Anchored at the synxml root, this finds locale elements only in a project document.
        /// ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_LOCALES is anchored at
        /// application-configuration instead, so each of the two selects nothing in the other kind
        /// of document. ELEMENT_SEARCH_LOCALES, being '//locales', finds locales elements in
        /// either.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_LOCALES_LOCALE = "/synxml/common/locales/locale";
        public static readonly string ELEMENT_SYNXML_COMMON_CUSTOM = "/synxml/common/custom";
        public static readonly string ELEMENT_SYNXML_COMMON_GEOLOCATORS = "/synxml/common/geolocators";
        /// <summary>
        /// The any-depth SEARCH_WFS_SERVICES also selects this element, along with any other
        /// wfs-services element in the document. Neither path selects wfs-services-namespaces,
        /// because a name test must match the whole name.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_COMMON_WFC_SERVICES = "/synxml/common/wfs-services";
        public static readonly string ELEMENT_SYNXML_COMMON_NETWORKANALYSIS = "/synxml/common/network-analysis";
        public static readonly string ELEMENT_SYNXML_COMMON_DBCONNECTS = "/synxml/common/dbconnects";
        public static readonly string ELEMENT_SYNXML_COMMON_DBCONNECT = "/synxml/common/dbconnects/dbconnect";
        /// <summary>
        /// The predicate keeps only toolbutton elements whose name attribute equals tool-print, the
        /// text of ELEMENT_SEARCH_TOOL_PRINT. Every step must be a direct child. A tool-print
        /// button under tools/toolgroup-export/tools/custom is therefore reached only by
        /// ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_TOOLGROUP_EXPORT_PRINT, so finding both needs both
        /// paths or a '//toolbutton' search with the same predicate.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_PRINT = "/synxml/webgis/tools/custom/toolbutton[@name='tool-print']";
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_TOOLGROUP_EXPORT_PRINT = "/synxml/webgis/tools/toolgroup-export/tools/custom/toolbutton[@name='tool-print']";
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_ESRI_PRINT = "/synxml/webgis/tools/custom/toolbutton[@name='tool-esri-print']";
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_EPAPER = "/synxml/webgis/tools/custom/toolbutton[@name='epaper-export-pdf']";
        public static readonly string ELEMENT_SYNXML_COMMON_FULLTEXT_SEARCH = "/synxml/common/fulltext-search";
        /// <summary>
        /// The print and epaper button paths above extend this path with /custom/toolbutton or
        /// /toolgroup-export/tools/custom/toolbutton, each followed by a name predicate.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLS = "/synxml/webgis/tools";
        public static readonly string ELEMENT_SYNXML_COMMON_PROJECT = "/synxml/common/project";
        public static readonly string ELEMENT_SYNXML_COMMON_PROJECT_NAME = "synxml/common/project/name";
        public static readonly string ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG = "/synxml/webgis/projectconfig";
        public static readonly string ELEMENT_SYNXML_WEBGIS = "/synxml/webgis";
        public static readonly string ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_QUICKTOOLS = "/synxml/webgis/projectconfig/quicktools";
        /// <summary>
        /// The last step is the bare name held by ELEMENT_SEARCH_RANGE_SLIDERS. rangesliderlayer
        /// (ELEMENT_SEARCH_RANGE_SLIDER_LAYER) is a separate whole name that neither field matches.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_RANGE_SLIDERS = "/synxml/webgis/map-elements/range-sliders";
        public static readonly string ELEMENT_SYNXML_WEBGIS_TOOLBAR = "/synxml/webgis/toolbar";
        public static readonly string ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS = "/synxml/webgis/projectconfig/geo-bookmarks";
        public static readonly string ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_DEFAULTS_WEBGIS = "/synxml/webgis/projectconfig/defaults/webgis";
        /// <summary>
        /// This is relative and ends in geo-bookmark. Evaluated on the document node, it selects
        /// the geo-bookmark children of the geo-bookmarks element that
        /// ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS selects with an absolute path.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS_GEO_BOOKMARK = "synxml/webgis/projectconfig/geo-bookmarks/geo-bookmark";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_FILTER_FUNCTION = "/synxml/webgis/layerconfig/filter-function";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TERRAINLAYERS = "/synxml/webgis/layerconfig/terrain-layers";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS_BASEMAP_MODEL = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:basemap-models/bralemex:basemap-model";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS_BASEMAP_MODEL_BLANK = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:basemap-models/bralemex:basemap-model[@id-basemap-model=\"0\"]";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS = "/synxml/webgis/layerconfig/basemap-models";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_SNAPLAYERS = "/synxml/webgis/layerconfig/snaplayers";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_EDITLAYERS = "/synxml/webgis/layerconfig/editlayers";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS = "/synxml/webgis/layerconfig/repmodels";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL = "/synxml/webgis/layerconfig/repmodels/repmodel";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL_MAPSERVICE_REFERENCE_WMS = "/synxml/webgis/layerconfig/repmodels/repmodel/mapservice-reference-wms";
        /// <summary>
        /// The basemap-model step has no predicate, so the path gathers the
        /// mapservice-reference-wms children of every basemap-model in turn. With two models
        /// holding two references and one reference, the result has three nodes in document order,
        /// and a node's parent has to be read to tell which model it came from. The repmodel path
        /// above gathers across repmodels in the same way.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS_MAPSERVICE_REFERENCE_WMS = "/synxml/webgis/layerconfig/basemap-models/basemap-model/mapservice-reference-wms";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST_LAYER_QUEY_STOREDQUERIES_STOREDQUERY = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:layerlist/bralemex:layer/bralemex:query/bralemex:storedqueries/bralemex:storedquery";
        /// <summary>
        /// The last step is the bare name held by ELEMENT_SEARCH_TOC_CONFIG.
        /// ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG_MAPSERVICE_REFERENCE adds one
        /// mapservice-reference step below it.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG = "/synxml/webgis/layerconfig/toc-config";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_THREE_DIMENSIONAL_VIEW = "/synxml/webgis/layerconfig/3d-view";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG = "/synxml/webgis/layerconfig";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST = "synxml/webgis/layerconfig/layerlist";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST_LAYER = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:layerlist/bralemex:layer";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST_LAYER_QUERY = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:layerlist/bralemex:layer/bralemex:query";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST_LAYER_QUERY_SEARCHFIELDS = "/bralemex:synxml/bralemex:webgis/bralemex:layerconfig/bralemex:layerlist/bralemex:layer/bralemex:query/bralemex:searchfields";
        /// <summary>
        /// Unlike the anchored LAYERLIST_LAYER_QUERY_SEARCHFIELDS path above, this and the
        /// following names are bare: callers compare them with element names, give them to new
        /// elements, or put "//", "/" or "./" before them in an XPath.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_SEARCHFIELDS = "searchfields";
        /// <summary>
        /// filter-layers here and filter-layer (ELEMENT_SEARCH_FILTERLAYER) differ only in the
        /// final s. Both are whole names, so a test with one never selects the other.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_FILTERLAYERS = "filter-layers";
        public static readonly string ELEMENT_SEARCH_TOOL_MEETINGPOINT = "tool-meetingpoint";
        public static readonly string ELEMENT_SEARCH_NETWORK_ANALYSIS_ROUTE = "route";
        public static readonly string ELEMENT_SEARCH_TOOL_MAPEXPORT = "tool-mapexport";
        public static readonly string ELEMENT_SEARCH_MEETINGPTSYM = "meetingptsym";
        public static readonly string ELEMENT_SEARCH_FILTERLAYER = "filter-layer";
        public static readonly string ELEMENT_SEARCH_SNAPLAYERS = "snaplayers";
        public static readonly string ELEMENT_SEARCH_SNAPLAYER = "snaplayer";
        public static readonly string ELEMENT_SEARCH_LEGEND_DYNAMIC = "legend-dynamic";
        public static readonly string ELEMENT_SEARCH_ELEVATIONLAYER = "elevationlayer";
        public static readonly string ELEMENT_SEARCH_TERRAINLAYERS = "terrain-layers";
        /// <summary>
        /// Same text as ELEMENT_SEARCH_LAYER, so a node's name alone cannot tell a legend layer
        /// from a layerlist layer. '//legend-dynamic/layer' and '//layerlist/layer' tell them apart
        /// by parent, and since each element has one parent, their results never share a node.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_LEGEND_DYNAMIC_LAYER = "layer";
        public static readonly string ELEMENT_SEARCH_RESULTFIELDS = "resultfields";
        public static readonly string ELEMENT_SEARCH_SEARCHFIELD = "searchfield";
        public static readonly string ELEMENT_SEARCH_RESULTFIELD = "resultfield";

        #region SchemaAttributeLiteralProperty: ELEMENT_SEARCH_KEY_HYPER

        public static readonly string ELEMENT_SEARCH_KEY_HYPER = "key-hyper";

        public static readonly string ELEMENT_SEARCH_KEYSET_SEPARATED = "keyset-separated";

        public static readonly string ELEMENT_SEARCH_KEYSET_CONCATENATED = "keyset-concatenated";

        public static readonly string ELEMENT_SEARCH_KEY_SIMPLE = "key-simple";

        /// <summary>
        /// A name test with key selects only elements named exactly key. key-simple, key-hyper and
        /// the two keyset- names above are separate names that it does not select, so each of the
        /// five needs its own test.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_KEY = "key";

        #endregion // SchemaAttributeLiteralProperty: ELEMENT_SEARCH_KEY_HYPER

        public static readonly string ELEMENT_SEARCH_TABLE = "table";
        public static readonly string ELEMENT_SEARCH_TABLES = "tables";
        public static readonly string ELEMENT_SEARCH_VISIBLE_LAYERS = "visible-layers";
        public static readonly string ELEMENT_SEARCH_VLAYER = "vlayer";
        /// <summary>
        /// This is relative, like the other 'synxml/' paths. It ends in layerid-mapping, the same
        /// text as ELEMENT_SEARCH_LAYERID_MAPPING and ATTRIBUTE_LAYERID_MAPPING.
        /// feature-layerid-mapping, used further down, is a different whole name that this path
        /// does not select.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_INTERNAL_LAYERID_LIST_LAYERID_MAPPING = "synxml/internal/layerid-list/layerid-mapping";
        public static readonly string ELEMENT_SYNXML_INTERNAL_LAYERID_LIST = "/synxml/internal/layerid-list";
        public static readonly string ELEMENT_SYNXML_INTERNAL = "/synxml/internal";
        public static readonly string ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST = "/synxml/internal/feature-layerid-list";
        public static readonly string ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST_FEATURE_LAYERID_MAPPING = "synxml/internal/feature-layerid-list/feature-layerid-mapping";
        public static readonly string ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG_MAPSERVICE_REFERENCE = "/synxml/webgis/layerconfig/toc-config/mapservice-reference";
        public static readonly string ELEMENT_SEARCH_MAPSERVICE_REFERENCE = "mapservice-reference";
        /// <summary>
        /// mapservice-reference-wms is a whole name of its own. Neither
        /// ELEMENT_SEARCH_MAPSERVICE_REFERENCE nor ELEMENT_REP_MODEL_ID, which both hold
        /// mapservice-reference, selects it, even though its text starts with theirs.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_MAPSERVICE_REFERENCE_WMS = "mapservice-reference-wms";
        public static readonly string ELEMENT_SEARCH_WMS_LAYERS = "wms-layers";
        public static readonly string ELEMENT_SEARCH_WMS_LAYER = "wms-layer";
        public static readonly string ELEMENT_SEARCH_BASEMAP_MODEL_REFERENCE = "basemap-model-reference";
        public static readonly string ELEMENT_SEARCH_MAPSERVICE_PROPERTIES = "properties";
        public static readonly string ELEMENT_SEARCH_LAYERGROUPING = "layergrouping";
        public static readonly string ELEMENT_SEARCH_SERVICENAME = "servicename";
        public static readonly string ELEMENT_SEARCH_BASEMAPNAME = "basemapname";
        public static readonly string ELEMENT_SEARCH_REPMODELNAME = "repmodelname";
        public static readonly string ELEMENT_SEARCH_GROUPEDLAYER = "groupedlayer";
        public static readonly string ELEMENT_SEARCH_NAMESPACE = "namespace";
        public static readonly string ELEMENT_SEARCH_EXTERNAPPNAME = "appname";
        public static readonly string ELEMENT_SEARCH_NAMESPACES = "namespaces";
        public static readonly string ELEMENT_SEARCH_LAYERGROUP = "layergroup";
        public static readonly string ELEMENT_SEARCH_TOOLBAR = "toolbar";
        public static readonly string ELEMENT_SEARCH_PUBLISHER = "publisher";
        public static readonly string ELEMENT_SEARCH_PUBLISHERS = "publishers";
        public static readonly string ELEMENT_SEARCH_WEBGIS = "webgis";
        public static readonly string ELEMENT_SEARCH_DYNAMICSELECTION = "dynamic-selection";
        public static readonly string ELEMENT_SEARCH_METADATA_DISPLAY = "metadata-display";
        public static readonly string ELEMENT_SEARCH_METADATA_BASEURL = "mdbaseurl";
        public static readonly string ELEMENT_SEARCH_METADATA_SHORTINFO = "shortinfo";
        public static readonly string ELEMENT_SEARCH_LAYERLIST = "layerlist";
        public static readonly string ELEMENT_SEARCH_LAYER = "layer";
        public static readonly string ELEMENT_SEARCH_TARGET_LAYER = "target-layer";
        public static readonly string ELEMENT_SEARCH_NEIGHBOURS = "//bralemex:neighbours";
        /// <summary>
        /// Same text as ELEMENT_SEARCH_ELEVATIONLAYER, just as ELEMENT_SEARCH_FILTER_LAYER below
        /// repeats ELEMENT_SEARCH_FILTERLAYER. Each pair consists of separate fields, so an edit to
        /// one leaves its twin unchanged.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_ELEVATION_LAYER = "elevationlayer";
        public static readonly string ELEMENT_SEARCH_SLOPE_LAYER = "slope-layer";
        public static readonly string ELEMENT_SEARCH_EXPOSITION_LAYER = "exposition-layer";
        public static readonly string ELEMENT_SEARCH_TERRAINLAYER_GROUP = "//bralemex:terrainlayer-group";
        public static readonly string ELEMENT_SEARCH_FILTER_LAYER = "filter-layer";
        public static readonly string ELEMENT_SEARCH_FILTER_FUNCTION = "filter-function";
        public static readonly string ELEMENT_SEARCH_TIME_AWARENESS = "time-awareness";
        public static readonly string ELEMENT_SEARCH_TIME_AWARE_LAYER = "timeawarelayer";
        public static readonly string ELEMENT_SEARCH_RANGE_SLIDERS = "range-sliders";
        public static readonly string ELEMENT_SEARCH_RANGE_SLIDER_LAYER = "rangesliderlayer";
        public static readonly string ELEMENT_SEARCH_PRINT_GENERIC_ELEMENT = "print-generic-element";
        public static readonly string ELEMENT_SEARCH_PRINT = "print";
        public static readonly string ELEMENT_SEARCH_PRINT_CREATOR = "printcreator";
        public static readonly string ELEMENT_SEARCH_PRINT_ORGNAME = "orgname";
        public static readonly string ELEMENT_SEARCH_PRINT_DISCLAIMER = "disclaimer";
        public static readonly string ELEMENT_SEARCH_PRINT_COMPANY_LOGO = "companylogo";
        public static readonly string ELEMENT_SEARCH_PRINT_ORGADR = "orgadr";
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_AUTHOR = "author";
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_COPYRIGHT = "copyright";
        public static readonly string ELEMENT_SEARCH_PRINT_TITLE = "printtitle";
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_TITLE = "title";
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_TEMPLATE = "template";
        /// <summary>
        /// These two repeat the texts of ELEMENT_SEARCH_PRINT_OUTPUTFORMATS and
        /// ELEMENT_SEARCH_PRINT_OUTPUTFORMAT below. The element names alone do not tell the two
        /// kinds of print apart; only their ancestors do.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_OUTPUTFORMATS = "outputformats";
        public static readonly string ELEMENT_SEARCH_ESRI_PRINT_OUTPUTFORMAT = "outputformat";
        public static readonly string ELEMENT_SEARCH_PRINT_OUTPUTFORMAT = "outputformat";
        public static readonly string ELEMENT_SEARCH_PRINT_OUTPUTFORMATS = "outputformats";
        /// <summary>
        /// The ELEMENT_TOOL_ values are bare names, each matched whole. A test for tool-zoom-in
        /// therefore selects neither tool-zoom-out nor tool-zoom-last.
        /// </summary>
        public static readonly string ELEMENT_TOOL_ZOOMIN = "tool-zoom-in";
        public static readonly string ELEMENT_TOOL_ZOOMOUT = "tool-zoom-out";
        public static readonly string ELEMENT_TOOL_PAN = "tool-pan";
        public static readonly string ELEMENT_TOOL_ZOOMLAST = "tool-zoom-last";
        public static readonly string ELEMENT_TOOL_ZOOMFULL = "tool-zoom-full";
        public static readonly string ELEMENT_TOOL_SELECT_RECTANGLE = "tool-select-rectangle";
        public static readonly string ELEMENT_TOOL_SELECT_CLEAR = "tool-select-clear";
        public static readonly string ELEMENT_TOOL_IDENTIFY_LAYER = "tool-identify-layer";
        public static readonly string ELEMENT_TOOL_MEASURE_POINT = "tool-measure-point";
        public static readonly string ELEMENT_TOOL_MEASURE_LINE = "tool-measure-line";
        public static readonly string ELEMENT_TOOL_MEASURE_AREA = "tool-measure-area";
        public static readonly string ELEMENT_TOOL_MARKUP = "tool-markup";
        public static readonly string ELEMENT_SEARCH_TOOL_PRINT = "tool-print";
        public static readonly string ELEMENT_SEARCH_TOOL_ESRI_PRINT = "tool-esri-print";
        /// <summary>
        /// Same text as ELEMENT_SEARCH_TOOL_MAPEXPORT above; they are separate fields.
        /// </summary>
        public static readonly string ELEMENT_TOOL_MAPEXPORT = "tool-mapexport";
        public static readonly string ELEMENT_TOOL_FAVORITES = "tool-favorites";
        public static readonly string ELEMENT_SEARCH_DEFAULTS_COMMON = "common";
        public static readonly string ELEMENT_TOOL_EMAILMAP = "tool-emailmap";
        public static readonly string ELEMENT_TOOL_HELP = "tool-help";
        public static readonly string ELEMENT_TOOL_IDENTIFY_MAPTIP = "tool-identify-maptip";
        public static readonly string ELEMENT_SEARCH_MAPTIP = "maptip";
        public static readonly string ELEMENT_SEARCH_DEFAULT_PRIO_TOOLS = "priority-tools";
        public static readonly string ELEMENT_SEARCH_INTERNAL = "internal";
        public static readonly string ELEMENT_SEARCH_THREE_DIMENSIONAL_VIEW = "three-dimensional-view";
        public static readonly string ELEMENT_SEARCH_LAYERCONFIG = "layerconfig";
        public static readonly string ELEMENT_SEARCH_RIBBONS = "ribbons";
        public static readonly string ELEMENT_SEARCH_RIBBON_MAIN = "ribbon-main";
        public static readonly string ELEMENT_SEARCH_RIBBON_SECTION = "ribbon-section";
        public static readonly string ELEMENT_SEARCH_RIBBON_TOOL = "ribbon-tool";
        public static readonly string ELEMENT_SEARCH_QUERY = "query";
        public static readonly string ELEMENT_SEARCH_STOREDQUERIES = "storedqueries";
        public static readonly string ELEMENT_SEARCH_STOREDQUERY = "storedquery";
        public static readonly string ELEMENT_SEARCH_EXTERNALAPP_STATICLINK = "staticlink";
        public static readonly string ELEMENT_SEARCH_EXTERNALAPPS = "externalapps";
        public static readonly string ELEMENT_SEARCH_RIBBON_MAIN_ALIAS = "ribbon-main-alias";
        public static readonly string ELEMENT_SEARCH_RIBBON_SECTION_ALIAS = "ribbon-section-alias";
        public static readonly string ELEMENT_SEARCH_GEOLOCATOR = "geolocator";
        public static readonly string ELEMENT_SEARCH_FULL_EXTENT = "full-extent";
        /// <summary>
        /// This holds two steps, not one name. Relative to a node, it selects the raster children
        /// of that node's extractprofile children. No element name can equal this text, because an
        /// XML name cannot contain '/', so it works only as a path.
        /// </summary>
        public static readonly string ELEMENT_EXTRACTPROFILE_RASTER = "extractprofile/raster";
        public static readonly string ELEMENT_SEARCH_PROJECTCONFIG = "//bralemex:projectconfig";
        public static readonly string ELEMENT_SEARCH_INITIAL_EXTENT = "initial-extent";
        public static readonly string ELEMENT_SEARCH_QUERYRESULTS = "queryresults";
        public static readonly string ELEMENT_SEARCH_QUERYRESULT = "queryresult";
        public static readonly string ELEMENT_SEARCH_QUERYNAME = "query-name";
        public static readonly string ELEMENT_SEARCH_BING_MAPSERVICE = "bing-mapservice";
        /// <summary>
        /// This is the bare name that SEARCH_OGC_MAPSERVICE searches for: PATH_TO_ELEMENT +
        /// ELEMENT_SEARCH_OGC_MAPSERVICE gives that path exactly. The neighbouring service names
        /// pair with their SEARCH_ paths in the same way.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_OGC_MAPSERVICE = "ogc-mapservice";
        public static readonly string ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS = "ogc-mapservice-wmts";
        public static readonly string ELEMENT_SEARCH_WFS_SERVICE = "wfs-service";
        public static readonly string ELEMENT_SEARCH_WFS_SERVICE_LIST = "wfs-servicelist";
        public static readonly string ELEMENT_SEARCH_DBCONNECTS = "dbconnects";
        public static readonly string ELEMENT_SEARCH_DBCONNECT = "dbconnect";
        /// <summary>
        /// PATH_TO_ELEMENT + this field gives SEARCH_WFS_SERVICES. wfs-servicelist
        /// (ELEMENT_SEARCH_WFS_SERVICE_LIST) is a separate name that this one does not match.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_WFS_SERVICES = "wfs-services";
        public static readonly string ELEMENT_SEARCH_OSM_MAPSERVICE = "osm-mapservice";
        public static readonly string ELEMENT_SEARCH_AGS_REST_NETWORKSERVICE = "ags-rest-networkservice";
        public static readonly string ELEMENT_SEARCH_GEOLOCATOR_SERVICE = "rest-geolocator-service";
        /// <summary>
        /// SEARCH_MAPCOLLECTION + PARENT + this field equals SEARCH_AGS_FEATURE_SERVICE. This name
        /// and the other bare ags- names start with ELEMENT_SEARCH_AGS, so a StartsWith test with
        /// that prefix is true for them. It is false for the paths, which begin with '//'.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_AGS_FEATURE_SERVICE = "ags-feature-service";
        public static readonly string ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE = "ags-vector-tile-service";
        public static readonly string ELEMENT_SEARCH_FEATURE_TYPE = "feature-type";
        public static readonly string ELEMENT_SEARCH_FEATURE_TYPES = "feature-types";
        public static readonly string ELEMENT_SEARCH_SELECTION_SYMBOLOGY = "selectionsymbology";
        public static readonly string ELEMENT_SEARCH_POLYGONSYMBOL_SELECTION = "polygonsymbol_selection";
        public static readonly string ELEMENT_SEARCH_LINESYMBOL_SELECTION = "linesymbol_selection";
        public static readonly string ELEMENT_SEARCH_POINTSYMBOL_SELECTION = "pointsymbol_selection";
        /// <summary>
        /// feature-layerid-list ends with layerid-list (ELEMENT_SEARCH_LAYERID_LIST). An EndsWith
        /// test with the shorter name is true for both, while a name equality is true for only one.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_FEATURE_LAYERID_LIST = "feature-layerid-list";
        public static readonly string ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING = "feature-layerid-mapping";
        public static readonly string ELEMENT_SEARCH_LAYERID_LIST = "layerid-list";
        public static readonly string ELEMENT_SEARCH_EDITLAYERS = "editlayers";
        public static readonly string ELEMENT_SEARCH_EDITLAYER = "editlayer";
        public static readonly string ELEMENT_SEARCH_EDITLAYER_WFS = "editlayer_wfs";
        public static readonly string ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING = "table-arcgis-featureservice-editing";
        public static readonly string ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE = "table-arcgis-featureservice";
        public static readonly string ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE = "table-arcgis-mapservice";
        public static readonly string ELEMENT_SEARCH_LAYERID_MAPPING = "layerid-mapping";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE = "ags-onpremise-image-service";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE = "ags-onpremise-service";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_EXTRACT_SERVICE = "ags-onpremise-extract-service";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_MAPEXPORT_SERVICE = "ags-onpremise-mapexport-service";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_EPAPER_SERVICE = "ags-onpremise-epaper-service";
        public static readonly string ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS = "ags-rest-gpprintingtools";
        public static readonly string ELEMENT_SEARCH_TOOLGROUP_EXPORT = "toolgroup-export";
        /// <summary>
        /// Both fields hold ags-rest-gpservice, so the element name alone cannot tell the elements
        /// these two fields stand for apart.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_AGS_REST_GPSERVICE = "ags-rest-gpservice";
        public static readonly string ELEMENT_SEARCH_AGS_REST_MAPEXPORT_GPSERVICE = "ags-rest-gpservice";
        public static readonly string ELEMENT_SEARCH_AGS_REST_GEOMETRYSERVICE = "ags-rest-geometryservice";
        public static readonly string ELEMENT_SEARCH_WMS_SERVICE_DESC = "//bralemex:wms-service-desc";
        public static readonly string ELEMENT_SEARCH_AGS_HOSTED_SERVICE = "ags-hosted-service";
        /// <summary>
        /// Takes its value from SEARCH_SYNEQUALS, declared far above, so it holds syn-equals once
        /// the type is initialized. Static initializers run in textual order, so moving
        /// SEARCH_SYNEQUALS below this line would leave this field null.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_SYN_EQUALS = SEARCH_SYNEQUALS;
        /// <summary>
        /// The syn- names are whole names, so syn-smaller, syn-greater, syn-between and syn-like
        /// each need their own test. A StartsWith test with syn- would match all six, syn-equals
        /// and syn-condition included.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_SYN_CONDITION = "syn-condition";
        public static readonly string ELEMENT_SEARCH_SYN_SMALLER = "syn-smaller";
        public static readonly string ELEMENT_SEARCH_SYN_GREATER = "syn-greater";
        public static readonly string ELEMENT_SEARCH_SYN_BETWEEN = "syn-between";
        public static readonly string ELEMENT_SEARCH_SYN_LIKE = "syn-like";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_PRINT_SERVICE = "ags-onpremise-print-service";
        public static readonly string ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE = "ags-onpremise-dynamic-service";
        public static readonly string ELEMENT_SEARCH_OVERVIEW = "overview";
        public static readonly string ELEMENT_SEARCH_OV_DISPLAY_EXTENT = "ov-displayextent";
        /// <summary>
        /// synxml and synxmls differ by one letter. A name equality tells them apart, but a
        /// StartsWith test with synxml is true for both.
        /// </summary>
        public static readonly string ELEMENT_SYNXML = "synxml";
        public static readonly string ELEMENT_SYNXMLS = "synxmls";
        /// <summary>
        /// This is identical to ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_ROOT: the name the
        /// document element of an application configuration is compared with.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_APPLICATION = "application-configuration";
        public static readonly string ELEMENT_SYNXML_WEBGIS_RIBBONS = "/synxml/webgis/ribbons";
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS = "/synxml/webgis/map-elements";
        /// <summary>
        /// This is anchored, unlike SEARCH_MAPCOLLECTION. It selects map-collection only as a child
        /// of /synxml/webgis/map-elements, whereas '//map-collection' selects a map-collection
        /// wherever it sits.
        /// </summary>
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION = "/synxml/webgis/map-elements/map-collection";
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_OVERVIEW = "/synxml/webgis/map-elements/overview";
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION_AGS_ONPREMISE_SERVICE = "/bralemex:synxml/bralemex:webgis/bralemex:map-elements/bralemex:map-collection/bralemex:ags-onpremise-service";
        public static readonly string ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_TIMEAWARENESS = "/synxml/webgis/map-elements/time-awareness";
        public static readonly string ELEMENT_SEARCH_TOOL = "tool";
        public static readonly string ELEMENT_SEARCH_GEO_BOOKMARK = "geo-bookmark";
        public static readonly string ELEMENT_SEARCH_MBR = "mbr";
        public static readonly string ELEMENT_SEARCH_GEO_BOOKMARKS = "geo-bookmarks";
        public static readonly string ELEMENT_TOC_CONFIG = "toc-config";
        public static readonly string ELEMENT_SEARCH_TOOLS = "tools";
        public static readonly string ELEMENT_SEARCH_TOOL_BUTTON = "toolbutton";
        public static readonly string ELEMENT_SEARCH_TOOL_IDENTIFY_MAPTIP = "tool-identify-maptip";
        public static readonly string ELEMENT_SEARCH_TOOL_IDENTIFY_LAYER = "tool-identify-layer";
        public static readonly string ELEMENT_SEARCH_TOOL_CUSTOM = "custom";
        public static readonly string ELEMENT_SEARCH_RESOURCE = "resource";
        public static readonly string ELEMENT_SEARCH_TOOL_EDIT = "tool-edit";
        public static readonly string ELEMENT_SEARCH_BASEMAP_MODELS = "basemap-models";
        public static readonly string ELEMENT_SEARCH_BASEMAP_MODEL = "basemap-model";
        /// <summary>
        /// Callers look this up among the names of an element's ancestors, so it is the bare
        /// name; the blank model's id predicate of BASEMAP_MODELS_BASEMAP_MODEL_BLANK is no part of
        /// a name.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_BASEMAP_MODEL_BLANK = "basemap-model";
        /// <summary>
        /// Unlike the bare ELEMENT_SEARCH_LOCALE below, this carries '//', so it is a full path and
        /// cannot be compared with an element's name. Appending PARENT + ELEMENT_SEARCH_LOCALE
        /// gives '//locales/locale'.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_LOCALES = "//locales";
        public static readonly string ELEMENT_SEARCH_LOCALE = "locale";
        public static readonly string ELEMENT_SEARCH_REPMODELSMODELS = "repmodels";
        public static readonly string ELEMENT_SEARCH_REPMODELSMODEL = "repmodel";
        public static readonly string ELEMENT_SEARCH_MAPCOLLECTION = "map-collection";
        /// <summary>
        /// These are the fixed roots of other configuration documents. Callers compare them with
        /// the document element's name, so each is the bare name of that root element.
        /// </summary>
        public static readonly string ELEMENT_ESRI_PROXYCONFIGURATION_ROOT = "access-proxy";
        /// <summary>
        /// These root names differ from each other and from synxml, so for any one document element
        /// at most one of them is equal to its name.
        /// </summary>
        public static readonly string ELEMENT_MOBILEPLUSCONFIGURATION_ROOT = "mobile";
        public static readonly string ELEMENT_PLANNINGINFORMATION_ROOT = "general-information";
        public static readonly string ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_ROOT = "application-configuration";
        public static readonly string ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_LOCALES = "/application-configuration/locales";
        public static readonly string ELEMENT_SEARCH_INPUT_TEXT = "input-text";
        /// <summary>
        /// input-list, big-input-list and input-list-advanced are three whole names. An equality
        /// with ELEMENT_SEARCH_INPUT_LIST matches only the first, while a Contains test with
        /// input-list would match all three.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_INPUT_LIST = "input-list";
        public static readonly string ELEMENT_SEARCH_INPUTFIELDLIST = "inputfieldlist";
        public static readonly string ELEMENT_SEARCH_INPUTFIELD = "inputfield";
        public static readonly string ELEMENT_SEARCH_BIG_INPUT_LIST = "big-input-list";
        public static readonly string ELEMENT_SEARCH_INPUT_LIST_ADVANCED = "input-list-advanced";
        public static readonly string ELEMENT_SEARCH_CATEGORIES = "categories";
        /// <summary>
        /// searchcategories ends with categories (ELEMENT_SEARCH_CATEGORIES). An EndsWith test with
        /// the shorter name is true for both, and a name equality for one only.
        /// </summary>
        public static readonly string ELEMENT_SEARCH_SEARCHCATEGORIES = "searchcategories";
        public static readonly string ELEMENT_SEARCH_SEARCHCATEGORY = "searchcategory";
        public static readonly string ELEMENT_SEARCH_PROJECT_INFO = "project-info";
        public static readonly string ELEMENT_SEARCH_PROJECT_INFOS = "project-infos";
        public static readonly string ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILES = "landing-page-project-tiles";
        public static readonly string ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILE = "landing-page-project-tile";
        public static readonly string ELEMENT_SEARCH_DISPLAY_MODE_POPUP = "popup";
        public static readonly string ELEMENT_SEARCH_DISPLAY_MODE_IFRAME = "iframe";
        public static readonly string ELEMENT_SEARCH_PRINT_SERIES = "print-series";
        public static readonly string ELEMENT_SEARCH_PRINT_INDEX = "print-index";
        public static readonly string ELEMENT_SEARCH_PLOTCATEGORY = "plotcategory";
        public static readonly string ELEMENT_SEARCH_PLOTCATEGORIES = "plotcategories";
        public static readonly string ELEMENT_SEARCH_EXTERNALAPP_HYPERLINK = "hyperlink";
        public static readonly string ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED = "parameterized";

        #region SchemaAttributeLiteralProperty: TODO_LAYERSEARCH, TODO_TOC, TODO_SNAPLAYER, TODO_EDITLAYER, TODO_ALTLAYER

        public static readonly string TODO_LAYERSEARCH = "TODO: search-layer";

        public static readonly string TODO_TOC = "TODO: search-layer";

        public static readonly string TODO_SNAPLAYER = "TODO: search-layer";

        public static readonly string TODO_EDITLAYER = "TODO: search-layer";

        public static readonly string TODO_ALTLAYER = "TODO: search-layer";

        #endregion // SchemaAttributeLiteralProperty: TODO_LAYERSEARCH, TODO_TOC, TODO_SNAPLAYER, TODO_EDITLAYER, TODO_ALTLAYER

        public static readonly string SIMPLE_TYPE_NAME_LOCAL_LIST = "localized-string-list";
        public static readonly string SIMPLE_TYPE_EXPORT_OUTPUT_FILETYPE_LIST = "export-output-filetype-list";
        public static readonly string ATTRIBUTE_REF_PLOTCATEGORY = "ref-plotcategory";
        public static readonly string ATTRIBUTE_USER_CHANGEABLE = "user-changeable";
        public static readonly string ATTRIBUTE_PRINTPAGE_ALIAS = "plotcategory-alias";
        public static readonly string ATTRIBUTE_HIRES = "hires";
        public static readonly string ATTRIBUTE_TEXTELEMENT_FIELD = "field";
        public static readonly string ATTRIBUTE_TEXTELEMENT_CAPTION = "caption";
        public static readonly string ATTRIBUTE_MEETINGPTSYMIMAGE = "meetingptsymimage";
        public static readonly string ATTRIBUTE_MP_OFFSET_X_PX = "mp-px-offx";
        public static readonly string ATTRIBUTE_MP_OFFSET_Y_PX = "mp-px-offy";
        /// <summary>
        /// Same text as ATTRIBUTE_ID_PLOTCATEGORY. plotcategory-alias (ATTRIBUTE_PRINTPAGE_ALIAS)
        /// and plotcategoryalias (ATTRIBUTE_PLOTCATEGORY_ALIAS) differ by one hyphen. XML attribute
        /// names must match exactly, so the two alias fields never read the same attribute.
        /// </summary>
        public static readonly string ATTRIBUTE_PRINTPAGE_ID = "id-plotcategory";
        public static readonly string ATTRIBUTE_INPUTFIELD = "inputfield";
        public static readonly string ATTRIBUTE_INPUTFIELDALIAS = "inputfieldalias";
        public static readonly string ATTRIBUTE_TECHNICAL_NAME_CAPTION = "caption";
        /// <summary>
        /// This holds name, while ATTRIBUTE_TECHNICAL_NAME holds technical-name, so a lookup with
        /// one never finds the other. name is also held by ATTRIBUTE_GEOBOOKMARK_NAME,
        /// ATTRIBUTE_NAME, ATTRIBUTE_QUERYRESULT_NAME and ATTRIBUTE_STOREDQUERY_NAME.
        /// </summary>
        public static readonly string ATTRIBUTE_TECHNICAL_NAME_FIELD = "name";
        public static readonly string ATTRIBUTE_PLOTCATEGORY_ALIAS = "plotcategoryalias";
        public static readonly string ATTRIBUTE_ID_PLOTCATEGORY = "id-plotcategory";
        public static readonly string ATTRIBUTE_MAP_SCALES = "show-scales";
        public static readonly string ATTRIBUTE_USE_DISCRETE_SCALES = "use-discrete-scales";
        public static readonly string ATTRIBUTE_SHOW_SWITCHER = "show-switcher";
        public static readonly string ATTRIBUTE_REF_BASEMAP_MODEL_DEFAULT = "ref-basemap-model-default";
        public static readonly string ATTRIBUTE_ID_BASEMAP_MODEL = "id-basemap-model";
        public static readonly string ATTRIBUTE_XMIN = "xmin";
        public static readonly string ATTRIBUTE_YMIN = "ymin";
        public static readonly string ATTRIBUTE_XMAX = "xmax";
        public static readonly string ATTRIBUTE_YMAX = "ymax";
        public static readonly string ATTRIBUTE_PRINTOUTPUT = "printoutput";
        public static readonly string ATTRIBUTE_PRINTSCALES = "printscales";
        public static readonly string ATTRIBUTE_EXTCALLID = "extcallid";
        public static readonly string ATTRIBUTE_GEOBOOKMARK_NAME = "name";
        /// <summary>
        /// Unlike most ATTRIBUTE_ names, this names an element: the child that holds the
        /// resources of the name.
        /// </summary>
        public static readonly string ATTRIBUTE_REPMODEL_NAME = "repmodelname";
        public static readonly string ATTRIBUTE_POPUP_OPTIONS = "popup-options";
        public static readonly string ATTRIBUTE_TARGET = "target";
        public static readonly string ATTRIBUTE_WINDOW_TYPE = "window-type";
        public static readonly string ATTRIBUTE_REF_SEARCHCATEGORY = "ref-searchcategory";
        public static readonly string ATTRIBUTE_USE = "use";
        public static readonly string ATTRIBUTE_USE_CLICK_ICON = "clickicon";
        public static readonly string ATTRIBUTE_LAYER_IDENTIFIER = "layer-identifier";
        public static readonly string ATTRIBUTE_IS_TABLE = "is-table";
        public static readonly string ATTRIBUTE_ID_TABLE = "id-table";
        public static readonly string ATTRIBUTE_TECHNICAL_NAME = "technical-name";
        public static readonly string ATTRIBUTE_TABLE_NAME = "table-name";
        public static readonly string ATTRIBUTE_LAYERID_MAPPING = "layerid-mapping";
        public static readonly string ATTRIBUTE_FEATURE_LAYERID_MAPPING = "feature-layerid-mapping";
        public static readonly string ATTRIBUTE_SERVER_NORMALIZED = "server";
        /// <summary>
        /// ATTRIBUTE_SERVER_NORMALIZED above and this field hold the same text, server, so both
        /// name one attribute.
        /// </summary>
        public static readonly string ATTRIBUTE_SERVER = "server";
        public static readonly string ATTRIBUTE_GET_LAYOUT_TEMPLATES_INFO_TASK = "get-layout-templates-info-task";
        public static readonly string ATTRIBUTE_EXPORT_WEB_MAP_TASK = "export-webmap-task";
        public static readonly string ATTRIBUTE_SERVICE = "service";
        /// <summary>
        /// This also names an element. It is the same text as ELEMENT_SEARCH_SERVICENAME.
        /// </summary>
        public static readonly string ATTRIBUTE_SERVICENAME = "servicename";
        public static readonly string ATTRIBUTE_PROJECTINFO_PROJECT_ID = "project-id";
        public static readonly string ATTRIBUTE_REF_PROJECT_INFO = "ref-project-info";
        public static readonly string ATTRIBUTE_ID_PROJECT_INFO = "id-project-info";
        public static readonly string ATTRIBUTE_REF_MAPSERVICE = "ref-mapservice";
        public static readonly string ATTRIBUTE_REF_NAMESPACE = "ref-namespace";
        public static readonly string ATTRIBUTE_REF_REPMODEL = "ref-repmodel";
        public static readonly string ATTRIBUTE_ID_MAPSERVICE = "id-mapservice";
        public static readonly string ATTRIBUTE_ID_DBCONNECT = "id-dbconnect";
        public static readonly string ATTRIBUTE_CHECKTILE = "checktile";
        public static readonly string ATTRIBUTE_DO_CHECK_CONTENT = "do-check-content";
        public static readonly string ATTRIBUTE_MAX_CONNECTIONS = "max-connections";
        /// <summary>
        /// These names keep the casing of the header after the header- part. XML names are
        /// case-sensitive, so header-accept or header-user-agent would be different attributes and
        /// are not found with these fields.
        /// </summary>
        public static readonly string ATTRIBUTE_HEADER_ACCEPT_ENCODING = "header-Accept-Encoding";
        public static readonly string ATTRIBUTE_HEADER_ACCEPT_LANGUAGE = "header-Accept-Language";
        public static readonly string ATTRIBUTE_HEADER_ACCEPT = "header-Accept";
        public static readonly string ATTRIBUTE_HEADER_USER_AGENT = "header-User-Agent";
        public static readonly string ATTRIBUTE_IGNORE_TILING_SCHEME = "ignore-tiling-scheme";
        public static readonly string ATTRIBUTE_SUBDOMAINS = "subdomains";
        public static readonly string ATTRIBUTE_ENCODING_OF_PARAMETERS = "encoding-of-parameters";
        public static readonly string ATTRIBUTE_HEADER_REFERER = "header-Referer";
        public static readonly string ATTRIBUTE_USE_LAYER_ENCODING = "layer-encoding";
        public static readonly string ATTRIBUTE_HAS_WMS_LEGEND = "has-wms-legend";
        public static readonly string ATTRIBUTE_ROWID = "rowid";
        public static readonly string ATTRIBUTE_LIC = "lic";
        public static readonly string ATTRIBUTE_ID_AUTO_GENERATED = "id-auto-generated";
        public static readonly string ATTRIBUTE_REF = "ref";
        /// <summary>
        /// ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS builds its one-entry list from this field during
        /// type initialization, so this line must stay above that one. If it moved below, the list
        /// would hold null instead of id-locale. The list's Contains uses default string equality,
        /// which is ordinal: id-locale is found, ID-Locale is not.
        /// </summary>
        public static readonly string ATTRIBUTE_ID_LOCALE = "id-locale";
        public static readonly string ATTRIBUTE_ID_NAMESPACE = "id-namespace";
        public static readonly string ATTRIBUTE_PROJECT_ID = "project-id";
        public static readonly string ATTRIBUTE_REF_RESULTFIELD = "ref-resultfield";
        public static readonly string ATTRIBUTE_SHOW_FIELDNAMES = "show-fieldnames";
        public static readonly string ATTRIBUTE_PARAMETERNAME = "parameter-name";
        public static readonly string ATTRIBUTE_DELIMITER = "delimiter";
        public static readonly string ATTRIBUTE_ID_RESULTFIELD = "id-resultfield";

        #region SchemaAttributeLiteralProperty: ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS

        /// <summary>
        /// Exceptions of attribute "id-auto-generated" are all attributes wich have to be referenced by <i>ref-locale</i>.
        /// </summary>
        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<string> ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS =
            new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[] { ATTRIBUTE_ID_LOCALE });

        #endregion // SchemaAttributeLiteralProperty: ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS

        public static readonly string ATTRIBUTE_LAYER_NAME = "layername";

        #region SchemaAttributeLiteralProperty: ATTRIBUTE_NAME

        public static readonly string ATTRIBUTE_NAME = "name";

        #endregion // SchemaAttributeLiteralProperty: ATTRIBUTE_NAME

        /// <summary>
        /// ATTRIBUTE_LAYER_VISIBILITY and ATTRIBUTE_WMS_LAYER_VISIBLE both hold visibility.
        /// ATTRIBUTE_VISIBLE holds visible and ATTRIBUTE_LAYER_TOC_VISIBLE holds toc-visible, so
        /// these fields name three different attributes.
        /// </summary>
        public static readonly string ATTRIBUTE_LAYER_VISIBILITY = "visibility";

        #region SchemaAttributeLiteralProperty: ATTRIBUTE_LAYER_TOC_VISIBLE

        public static readonly string ATTRIBUTE_LAYER_TOC_VISIBLE = "toc-visible";

        #endregion // SchemaAttributeLiteralProperty: ATTRIBUTE_LAYER_TOC_VISIBLE

        public static readonly string ATTRIBUTE_VISIBLE = "visible";
        public static readonly string ATTRIBUTE_LAYER_GROUP_IS_EXPANDED = "is-expanded";
        public static readonly string ATTRIBUTE_REF_LAYERID_MAPPING = "ref-layerid-mapping";
        public static readonly string ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING = "ref-feature-layerid-mapping";
        public static readonly string ATTRIBUTE_REF_DB_CONNECT = "ref-dbconnect";
        public static readonly string ATTRIBUTE_REF_STOREDQUERY = "ref-storedquery";
        public static readonly string ATTRIBUTE_REF_TOOL_BASE = "ref-tool-base";
        /// <summary>
        /// The field holds ref-basemap-model-visible, which differs from ref-basemap-model-default
        /// in ATTRIBUTE_REF_BASEMAP_MODEL_DEFAULT.
        /// </summary>
        public static readonly string ATTRIBUTE_REF_BASEMAP_MODEL = "ref-basemap-model-visible";
        public static readonly string ATTRIBUTE_URI = "uri";
        public static readonly string ATTRIBUTE_REF_TABLEID_MAPPING = "ref-tableid-mapping";
        /// <summary>
        /// ID_STOREDQUERY holds the same text as ELEMENT_SEARCH_STOREDQUERY and
        /// ATTRIBUTE_ID_STOREDQUERY. ID_TOOL_BASE holds tool, the same as ELEMENT_SEARCH_TOOL.
        /// </summary>
        public static readonly string ID_STOREDQUERY = "storedquery";
        public static readonly string ID_TOOL_BASE = "tool";
        public static readonly string ATTRIBUTE_ID_REPMODEL = "id-repmodel";
        public static readonly string ATTRIBUTE_IS_FEDERATED = "is-federated";
        /// <summary>
        /// username and usrname are two distinct attribute names, so a lookup with one spelling
        /// finds nothing where the other is used.
        /// </summary>
        public static readonly string ATTRIBUTE_USERNAME = "username";
        public static readonly string ATTRIBUTE_USRNAME = "usrname";
        public static readonly string ATTRIBUTE_PWD = "pwd";
        public static readonly string ATTRIBUTE_PREFIX = "prefix";
        public static readonly string ANNOTATION_SOURCE_FORMATTING = "Formatting";
        public static readonly string ANNOTATION_SOURCE_LIC = "lic";
        public static readonly string ANNOTATION_SOURCE_LISTBOX = "Listbox";
        public static readonly string ANNOTATION_SOURCE_GROUP_DE = "@source group@German";
        public static readonly string ANNOTATION_SOURCE_GROUP_EN = "@source group@English";
        public static readonly string ANNOTATION_SOURCE_GUI_CONTROL_TYPE = "GUIControlType";
        public static readonly string ANNOTATION_VALUE_DO_NOT_TRIM_SPACES = "@no trim - do not trim spaces";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_CATALOG = "@attribute@catalog";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_LAYER = "@attribute@layer";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_WITHOUT_ANNOTATION_LAYERS = "@attribute@layer-without-annotation-layers";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_TABLE = "@attribute@table";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_FEATURESERVICE = "@attribute@featureservice";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_MAPSERVICE = "@attribute@mapservice";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_WFS_FEATURE_TYPE = "@attribute@wfs-feature-type";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_GROUP_LAYERS = "@attribute@group-layers";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_ALL_LAYERS = "@attribute@all-layers";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_FIELD = "@attribute@layer-field";
        public static readonly string ANNOTATION_VALUE_GUI_CONTROL_TYPE_ATTR_TIMESTAMP_FIELD = "@gui-control-type@TimeStampField";
        public static readonly string ANNOTATION_VALUE_OBJECTNAME = "@functional-name";
        public static readonly string ANNOTATION_VALUE_NO_WIZARD_ATTR = "@not-in-wizard";
        public static readonly string ANNOTATION_VALUE_READONLY_ATTR = "@gui-control-type@ReadOnly";
        public static readonly string ANNOTATION_VALUE_REPMODEL_READONLY = "@repmodel-readonly";
        public static readonly string ANNOTATION_VALUE_DISPLAYASMULTILINETEXTBOX_ATTR = "@gui-control-type@DisplayAsMultilineTextBox";
        public static readonly string ANNOTATION_CRYPTO_ENVIRONMENT_WOUSER_ATTR = "@crypto@umwo-user";
        public static readonly string ANNOTATION_CRYPTO_ENVIRONMENT_UMDB_ATTR = "@crypto@umdb";
        public static readonly string ANNOTATION_CRYPTO_ENVIRONMENT_WOADMIN_ATTR = "@crypto@woadmin";
        public static readonly string ANNOTATION_VALUE_NOT_YET_IMPLEMENTED = "@not-yet-implemented";
        public static readonly string ANNOTATION_VALUE_MOBILE_SUPPORTED = "@mobile-supported";
        public static readonly string ANNOTATION_VALUE_UNIQUE = "@unique";
        public static readonly string ANNOTATION_VALUE_FLEX_SUPPORTED = "@flex-supported";
        public static readonly string ATTRIBUTE_RESOURCE_REF_LOCALE = "ref-locale";
        public static readonly string ATTRIBUTE_RESOURCE_VALUE = "value";
        /// <summary>
        /// Both fields hold version. Telling a project from an application configuration therefore
        /// needs the root name, e.g. ELEMENT_SYNXML against
        /// ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_ROOT, not the attribute.
        /// </summary>
        public static readonly string ATTRIBUTE_SYNXML_VERSION = "version";
        public static readonly string ATTRIBUTE_APPLICATION_CONFIG_VERSION = "version";
        public static readonly string ATTRIBUTE_SYNXML_PROJECTTYPE = "projecttype";
        /// <summary>
        /// en and de are ISO 639-1 two-letter language codes; they name a language without a
        /// region.
        /// </summary>
        public static readonly string LANGUAGE_ENGLISH = "en";
        public static readonly string LANGUAGE_GERMAN = "de";
        public static readonly string VERSION_UNKNOWN_STRING = "<unknown version>";

        #region SchemaAttributeLiteralProperty: RESTRICTION_PATTERN_COLOURw

        /// <summary>
        /// Assigned once, while this class's static fields are initialized, from the field of the
        /// same name in Shared.Converter.ColourToStringConverter. Both fields then hold the same
        /// pattern text as it stands at that moment, so the pattern is changed in the converter and
        /// this field follows it.
        /// </summary>
        public static readonly string RESTRICTION_PATTERN_COLOUR = Shared.Converter.ColourToStringConverter.RESTRICTION_PATTERN_COLOUR;

        #endregion // SchemaAttributeLiteralProperty: RESTRICTION_PATTERN_COLOUR

        /// <summary>
        /// With the C# escapes removed, the pattern is a signed decimal number followed by one or
        /// more further numbers, each after a semicolon that may have one space before it and one
        /// after. '3.5; -7.25' matches. '4' alone fails, because the group must repeat at least
        /// once. '.5;2' matches, since \d* allows no digits before the dot. '5.;2' fails, since the
        /// dot needs a digit after it. The pattern has no anchors of its own.
        /// </summary>
        public static readonly string RESTRICTION_PATTERN_COORD = "(\\+|-)?\\d*\\.?\\d+( ?;( ?(\\+|-)?\\d*\\.?\\d+))+";
        public static readonly string ATTRIBUTE_SYNXML_DEFAULT_DESKTOP_CLIENT = "bralemex-desktop-client";
        public static readonly string ATTRIBUTE_POPUPHEIGHT = "popupheight";
        public static readonly string ATTRIBUTE_POPUPWIDTH = "popupwidth";
        public static readonly string ATTRIBUTE_TIMEOUT = "timeout";
        public static readonly string ATTRIBUTE_IMAGEFORMAT = "imageformat";
        public static readonly string ATTRIBUTE_BING_MAP_TYPE = "map-type";
        public static readonly string ATTRIBUTE_TOKEN = "token";
        public static readonly string ATTRIBUTE_SELFIELD = "selfield";
        public static readonly string ATTRIBUTE_DISPFIELDALIAS = "dispfieldalias";
        public static readonly string ATTRIBUTE_SORTMODE = "sortmode";
        public static readonly string ATTRIBUTE_SORTORDER = "sortorder";
        public static readonly string ATTRIBUTE_DISPFIELD = "dispfield";
        public static readonly string ATTRIBUTE_SELFIELDALIAS = "selfieldalias";
        public static readonly string ATTRIBUTE_WMS_GETMAP_URL = "wms-getmap-url";
        public static readonly string ATTRIBUTE_WMS_LAYER_ID = "wms-layer-id";
        public static readonly string ATTRIBUTE_WMS_LAYER_VISIBLE = "visibility";
        public static readonly string ATTRIBUTE_WMS_LAYERS_TOC_VISIBLE_LISTED_LAYERS_ONLY = "toc-visible-listed-layers-only";
        public static readonly string ATTRIBUTE_WMS_LAYER_QUERYABLE = "queryable";
        public static readonly string ATTRIBUTE_LAYER_SCALE = "layer-scale";
        public static readonly string ATTRIBUTE_CAN_SELECT = "can-select";
        public static readonly string ATTRIBUTE_CAN_QUERY = "can-query";
        public static readonly string ATTRIBUTE_URL = "url";
        public static readonly string ATTRIBUTE_ID_QUERYRESULT = "id-queryresult";
        public static readonly string ATTRIBUTE_REF_QUERYRESULT = "ref-queryresult";
        public static readonly string ATTRIBUTE_QUERYRESULT_NAME = "name";
        /// <summary>
        /// Despite its ATTRIBUTE_ prefix, this names an element, identical to
        /// ELEMENT_SEARCH_QUERYNAME.
        /// </summary>
        public static readonly string ATTRIBUTE_QUERY_NAME = "query-name";
        public static readonly string ATTRIBUTE_ID_STOREDQUERY = "storedquery";
        public static readonly string ATTRIBUTE_STOREDQUERY_NAME = "name";
        public static readonly string ATTRIBUTE_REF_SEARCHFIELD = "ref-searchfield";
        public static readonly string ATTRIBUTE_BOOL = "bool";
        public static readonly string ATTRIBUTE_ID_SEARCHFIELD = "id-searchfield";
        public static readonly string ATTRIBUTE_NEGATE = "negate";
        public static readonly string ATTRIBUTE_HIERARCHICAL_POS = "hierarchical-pos";
        public static readonly string ATTRIBUTE_VALMUSTBE = "valmustbe";
        public static readonly string ATTRIBUTE_SEARCHCATEGORY_ALIAS = "searchcategoryalias";
        public static readonly string ATTRIBUTE_ID_SEARCHCATEGORY = "id-searchcategory";
        /// <summary>
        /// These are the digit texts 0 and 1. An equality test with ATTRIBUTE_VALUE_TRUE is false
        /// for the text true, and one with ATTRIBUTE_VALUE_FALSE is false for false.
        /// </summary>
        public static readonly string ATTRIBUTE_VALUE_FALSE = "0";
        public static readonly string ATTRIBUTE_VALUE_TRUE = "1";
        public static readonly string ATTRIBUTE_VALUE_OR = "or";
        public static readonly string ATTRIBUTE_IS_FEATURE = "is-feature";
        public static readonly string ATTRIBUTE_IS_GROUP = "is-group";
        public static readonly string ATTRIBUTE_IS_ANNOTATION = "is-annotation";
        /// <summary>
        /// This is the local name of the standard XML Schema instance attribute that
        /// ATTRIBUTE_XSI's prefix qualifies, written xsi:noNamespaceSchemaLocation in a document.
        /// </summary>
        public static readonly string ATTRIBUTE_NONAMESPACESCHEMALOCATION = "noNamespaceSchemaLocation";
        public static readonly string ATTRIBUTE_XSI = "xsi";
        /// <summary>
        /// The namespace name that the XML Namespaces standard reserves for xmlns declarations. DOM
        /// calls that take a namespace URI need it to create or find a declaration attribute such
        /// as xmlns:xsi.
        /// </summary>
        public static readonly string ATTRIBUTE_XMLNS = "http://www.w3.org/2000/xmlns/";
        /// <summary>
        /// Same text as ATTRIBUTE_URL; both name the url attribute.
        /// </summary>
        public static readonly string ATTRIBUTE_EXTERNAL_APP_URL = "url";
        public static readonly string ATTRIBUTE_PROVIDE_USERCONTEXT = "provide-usercontext";
        /// <summary>
        /// A '|'-separated list: Split('|') gives two items, window and popup. iframe, held by
        /// ELEMENT_SEARCH_DISPLAY_MODE_IFRAME, is not among them.
        /// </summary>
        public static readonly string LIST_WINDOW_TYPE = "window|popup";
        #endregion // SchemaAttribute 

        #region Names the services call that the first commit does not hold

        public static readonly string ATTRIBUTE_ID = "id";
        public static readonly string ATTRIBUTE_NORMALIZED_HTTP = "http://";
        public static readonly string ATTRIBUTE_NORMALIZED_HTTPS = "https://";
        public static readonly string ATTRIBUTE_SIZE = "size";
        public static readonly string ATTRIBUTE_MARKER_SIZE = "marker-size";
        public static readonly string ATTRIBUTE_PRIMITIVE = "primitive";
        /// <summary>
        /// This holds color. background-color and outline-color are separate names that end in it,
        /// so an EndsWith test with color is true for all three, while an equality test is true for
        /// this one only.
        /// </summary>
        public static readonly string ATTRIBUTE_COLOR_SCHEME_TRUE_COLORS = "color";
        public static readonly string ATTRIBUTE_BACKGROUND_COLOR = "background-color";
        public static readonly string ATTRIBUTE_OUTLINE_COLOR = "outline-color";

        /// <summary>Parts of a functional-name annotation: the element's own name, a key reference, a simple type value.</summary>
        public static readonly string ANNOTATION_VALUE_OBJECTNAME_ELEMENT = "@element";
        public static readonly string ANNOTATION_VALUE_OBJECTNAME_REF = "@ref";
        public static readonly string ANNOTATION_VALUE_OBJECTNAME_SIMPLETYPE = "@simpletype";
        public static readonly string ANNOTATION_VALUE_LISTBOX_ATTR_SELF = "@attribute@self";

        /// <summary>Prefix of the ArcGIS service element names.</summary>
        public static readonly string ELEMENT_SEARCH_AGS = "ags-";

        /// <summary>Name part of the map service references of a rep model.</summary>
        public static readonly string ELEMENT_REP_MODEL_ID = "mapservice-reference";

        /// <summary>
        /// These begin with '//' and select at any depth. tool-groupedlayers is one whole name, so
        /// the second path does not select groupedlayer elements (ELEMENT_SEARCH_GROUPEDLAYER).
        /// </summary>
        public static readonly string ELEMENT_XML_TOOL_CONFIGURATION = "//tool-configuration";
        public static readonly string ELEMENT_XML_TOOL_GROUPEDLAYERS = "//tool-groupedlayers";

        /// <summary>A path to an element at any depth: PATH_TO_ELEMENT, a name, PARENT, a child name.</summary>
        public static readonly string PATH_TO_ELEMENT = "//";
        /// <summary>
        /// PATH_TO_ELEMENT + ELEMENT_SEARCH_REPMODELSMODELS + PARENT +
        /// ELEMENT_SEARCH_REPMODELSMODEL gives '//repmodels/repmodel', which is every repmodel
        /// directly below a repmodels element at any depth. PATH_SEPERATOR below holds the same '/'
        /// but is a separate field, so changing one does not change the other.
        /// </summary>
        public static readonly string PARENT = "/";

        /// <summary>Separator of the parts of a layer identifier.</summary>
        public static readonly string PATH_SEPERATOR = "/";

        /// <summary>An element at any depth with a child that has an attribute of a value.</summary>
        public static readonly string CONSTANTS_XPATH_SLASH = "//";
        public static readonly string CONSTANTS_XPATH_HAS_CHILDREN = "/";
        public static readonly string CONSTANTS_XPATH_CONTAINS_ATTRIBUTE = "[@";
        /// <summary>
        /// The value placed between this piece and CONSTANTS_XPATH_HAS_ATTRIBUTE_END sits inside an
        /// XPath 1.0 literal in single quotes, and such literals have no escape. A value holding an
        /// apostrophe would therefore end the literal early and leave an expression that does not
        /// parse.
        /// </summary>
        public static readonly string PUNCTUATION_SYMBOL_YES_OR_NO_ANSWER = "='";
        public static readonly string CONSTANTS_XPATH_HAS_ATTRIBUTE_END = "']";

        /// <summary>Project files; old project configurations also end in the suffix.</summary>
        public static readonly string XML_SUFFIX = ".xml";
        /// <summary>
        /// A file such as plan_old.xml ends with both XML_SUFFIX and this ending, so an EndsWith
        /// test for XML_SUFFIX alone cannot tell an old configuration from a current one. The test
        /// for this longer ending has to decide first.
        /// </summary>
        public static readonly string OLD_PROJECTCONFIGURATION_FILE_ENDING = "_old.xml";

        /// <summary>A line break as stored in a print address and as shown.</summary>
        public static readonly string MultilineReplaceString = "\\n";
        /// <summary>
        /// Replacing MultilineReplaceString with this value turns each stored backslash-n pair into
        /// a real line break: the four characters A, backslash, n, B become A, a break, B.
        /// Environment.NewLine is \r\n on Windows and \n on Unix-like systems. A reverse
        /// replacement therefore finds only breaks written as this exact sequence.
        /// </summary>
        public static readonly string MultilineDisplayString = Environment.NewLine;

        /// <summary>Name part of a geometry service URL.</summary>
        public static readonly string TOOLNAME_GEOMETRY = "Geometry";

        /// <summary>Marker in the comments that the remove-marker transformer deletes.</summary>
        public static readonly string TRANSFORME_IS_POINT = "IS_DEFAULT";

        /// <summary>Parts of the schema messages that loading tolerates.</summary>
        public static readonly string ERROR_MESSAGE_XSD_NO_TEXT_CHILD_ELEMENTS = "cannot contain text";
        /// <summary>
        /// A message that quotes a name starting with an underscore, such as '_x', contains this
        /// two-character text at its opening quote. A Contains test with it matches such a message
        /// whatever the rest of the message says.
        /// </summary>
        public static readonly string ERROR_MESSAGE_XSD_NAME_BEGIN_WITH_ = "'_";

        #endregion
    }
}
