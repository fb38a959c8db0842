namespace ArcGIS.Desktop.Framework {
    using ArcGIS.Desktop.Framework;
    using System;
    
    
    /// <summary>
    /// Daml identifiers
    /// </summary>
    public static partial class DAML {
        
        /// <summary>
        /// Daml identifiers for the Component namespace.
        /// </summary>
        public static partial class Component {
            
            /// <summary>
            /// 'Raster dataset' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_image {
                // The returned text is the property's own name and is matched as a literal against
                // the host's registered identifier, so the literal, including its case, must stay
                // exact even if the property is renamed.
                get {
                    // String literals are interned, so every read returns the same instance;
                    // compare results with string equality, not by reference, so values built at
                    // run time also match.
                    return "esri_browseDialogFilters_services_image";
                }
            }
            
            /// <summary>
            /// 'Map services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_map {
                get {
                    return "esri_browseDialogFilters_services_map";
                }
            }
            
            /// <summary>
            /// 'Map image layer' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_mapimage {
                get {
                    return "esri_browseDialogFilters_services_mapimage";
                }
            }
            
            /// <summary>
            /// 'Map image layer' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_mapimage_nosublayer {
                // Differs from the mapimage filter only by its suffix; the two share a label, so
                // choose by identifier rather than by the summary text.
                get {
                    return "esri_browseDialogFilters_services_mapimage_nosublayer";
                }
            }
            
            /// <summary>
            /// 'Network service' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_network {
                get {
                    return "esri_browseDialogFilters_services_network";
                }
            }
            
            /// <summary>
            /// 'Tiling Scheme Files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_tilingscheme {
                get {
                    return "esri_browseDialogFilters_services_tilingscheme";
                }
            }
            
            /// <summary>
            /// 'Tiling Scheme Files(for Vector Tiles)' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_tilingscheme_vectortile {
                // A separate identifier from the plain tiling scheme filter; the vector tile
                // variant is chosen only by this suffix.
                get {
                    return "esri_browseDialogFilters_services_tilingscheme_vectortile";
                }
            }
            
            /// <summary>
            /// 'WCS services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_wcs {
                get {
                    return "esri_browseDialogFilters_services_wcs";
                }
            }
            
            /// <summary>
            /// 'WFS services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_wfs {
                get {
                    return "esri_browseDialogFilters_services_wfs";
                }
            }
            
            /// <summary>
            /// 'WMS services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_wms {
                get {
                    return "esri_browseDialogFilters_services_wms";
                }
            }
            
            /// <summary>
            /// 'WMTS services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_wmts {
                get {
                    return "esri_browseDialogFilters_services_wmts";
                }
            }
            
            /// <summary>
            /// 'Shapefile Datasets' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_shapefiles {
                get {
                    return "esri_browseDialogFilters_shapefiles";
                }
            }
            
            /// <summary>
            /// 'SketchUp file' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_skpFiles {
                get {
                    return "esri_browseDialogFilters_skpFiles";
                }
            }
            
            /// <summary>
            /// 'I3S Scene Packages' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_slpkFiles {
                get {
                    return "esri_browseDialogFilters_slpkFiles";
                }
            }
            
            /// <summary>
            /// 'Spatial Reference Export/Import Datasets' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_spRefImportDatasets {
                get {
                    return "esri_browseDialogFilters_spRefImportDatasets";
                }
            }
            
            /// <summary>
            /// 'Styles' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_stylesPortal {
                get {
                    // Four style filters here share the 'Styles' label but return distinct
                    // identifiers, so the identifier alone decides which filter the dialog uses.
                    return "esri_browseDialogFilters_stylesPortal";
                }
            }
            
            /// <summary>
            /// 'Styles' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_stylesProject {
                get {
                    return "esri_browseDialogFilters_stylesProject";
                }
            }
            
            /// <summary>
            /// 'Styles' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_styleFiles {
                get {
                    return "esri_browseDialogFilters_styleFiles";
                }
            }
            
            /// <summary>
            /// 'Styles' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_styleFilesLegacy {
                get {
                    return "esri_browseDialogFilters_styleFilesLegacy";
                }
            }
            
            /// <summary>
            /// 'Style Packages' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_styleFilesNew {
                get {
                    // Shares the 'Style Packages' label with the LeftPane variant below; only the
                    // identifier tells them apart.
                    return "esri_browseDialogFilters_styleFilesNew";
                }
            }
            
            /// <summary>
            /// 'Style Packages' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_styleFilesNew_LeftPane {
                get {
                    return "esri_browseDialogFilters_styleFilesNew_LeftPane";
                }
            }
            
            /// <summary>
            /// 'Surfaces' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_surfaces_elevation {
                get {
                    // Shares the 'Surfaces' label with the plain surfaces filter; the elevation
                    // suffix makes it a different identifier.
                    return "esri_browseDialogFilters_surfaces_elevation";
                }
            }
            
            /// <summary>
            /// 'Surfaces' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_surfaces {
                get {
                    return "esri_browseDialogFilters_surfaces";
                }
            }
            
            /// <summary>
            /// 'SVG files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_svgFiles {
                get {
                    return "esri_browseDialogFilters_svgFiles";
                }
            }
            
            /// <summary>
            /// 'Scale finalizer files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_swm_files {
                get {
                    return "esri_browseDialogFilters_swm_files";
                }
            }
            
            /// <summary>
            /// 'Tables' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_tables_all {
                get {
                    return "esri_browseDialogFilters_tables_all";
                }
            }
            
            /// <summary>
            /// 'Table Catalog Services' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_tables_DataStoreCatalogServices {
                get {
                    return "esri_browseDialogFilters_tables_DataStoreCatalogServices";
                }
            }
            
            /// <summary>
            /// 'Tables' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_tables_dbase {
                get {
                    return "esri_browseDialogFilters_tables_dbase";
                }
            }
            
            /// <summary>
            /// 'Task files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_taskFiles {
                get {
                    return "esri_browseDialogFilters_taskFiles";
                }
            }
            
            /// <summary>
            /// 'Text files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_textFiles {
                get {
                    return "esri_browseDialogFilters_textFiles";
                }
            }
            
            /// <summary>
            /// 'Comma Delimited Files (.csv)' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_textFiles_csv {
                get {
                    return "esri_browseDialogFilters_textFiles_csv";
                }
            }
            
            /// <summary>
            /// 'Text Files (.txt)' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_textFiles_txt {
                get {
                    return "esri_browseDialogFilters_textFiles_txt";
                }
            }
            
            /// <summary>
            /// 'TIN Files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_tinDatasets {
                get {
                    return "esri_browseDialogFilters_tinDatasets";
                }
            }
            
            /// <summary>
            /// 'Toolboxes' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_toolboxes {
                get {
                    // The toolbox filters carry overlapping labels; pick among them by identifier.
                    return "esri_browseDialogFilters_toolboxes";
                }
            }
            
            /// <summary>
            /// 'Toolbox' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_toolboxes_new {
                get {
                    return "esri_browseDialogFilters_toolboxes_new";
                }
            }
            
            /// <summary>
            /// 'Python Toolbox' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_toolboxes_pyt {
                get {
                    return "esri_browseDialogFilters_toolboxes_pyt";
                }
            }
            
            /// <summary>
            /// 'Toolboxes' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_toolboxes_tbxFile {
                get {
                    return "esri_browseDialogFilters_toolboxes_tbxFile";
                }
            }
            
            /// <summary>
            /// 'Tool files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_tools {
                get {
                    return "esri_browseDialogFilters_tools";
                }
            }
            
            /// <summary>
            /// 'Video files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_video_files {
                get {
                    return "esri_browseDialogFilters_video_files";
                }
            }
            
            /// <summary>
            /// 'Workspaces' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_workspaces_all {
                get {
                    return "esri_browseDialogFilters_workspaces_all";
                }
            }
            
            /// <summary>
            /// 'World files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_wldFiles {
                get {
                    return "esri_browseDialogFilters_wldFiles";
                }
            }
            
            /// <summary>
            /// 'VRML files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_wrlFiles {
                get {
                    return "esri_browseDialogFilters_wrlFiles";
                }
            }
            
            /// <summary>
            /// 'XML files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_xmlFiles {
                get {
                    return "esri_browseDialogFilters_xmlFiles";
                }
            }
            
            /// <summary>
            /// 'XSLT Files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_xslt_files {
                get {
                    return "esri_browseDialogFilters_xslt_files";
                }
            }
            
            /// <summary>
            /// 'ZIP Files' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_zip_files {
                get {
                    return "esri_browseDialogFilters_zip_files";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_addToMap {
                get {
                    // The composite filters all carry the label 'All multiple format types', so
                    // only the identifier names the combination intended.
                    return "esri_browseDialogFilters_composite_addToMap";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_addToStereoMap {
                get {
                    return "esri_browseDialogFilters_composite_addToStereoMap";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_elevationSource {
                get {
                    return "esri_browseDialogFilters_composite_elevationSource";
                }
            }
            
            /// <summary>
            /// 'Feature Classes' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_featureClasses_allPoint {
                get {
                    // Although it sits among the composite filters, this is a feature class filter
                    // with its own identifier.
                    return "esri_browseDialogFilters_featureClasses_allPoint";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_geodatabases_add {
                get {
                    return "esri_browseDialogFilters_composite_geodatabases_add";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_maps_import {
                get {
                    return "esri_browseDialogFilters_composite_maps_import";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_spatialRefImport {
                get {
                    return "esri_browseDialogFilters_composite_spatialRefImport";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_toolboxes {
                get {
                    return "esri_browseDialogFilters_composite_toolboxes";
                }
            }
            
            /// <summary>
            /// 'All multiple format types' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_composite_workspaces {
                get {
                    return "esri_browseDialogFilters_composite_workspaces";
                }
            }
            
            /// <summary>
            /// 'Image service' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_services_hosted_features_hosted_tiles_map_image {
                get {
                    return "esri_browseDialogFilters_services_hosted_features_hosted_tiles_map_image";
                }
            }
            
            /// <summary>
            /// 'Map' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_MapItem {
                get {
                    return "esri_itemInfoType_MapItem";
                }
            }
            
            /// <summary>
            /// 'Map' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_MapProjectMultiItem {
                // Shares the 'Map' label with the MapItem type above; the two item types are told
                // apart only by identifier.
                get {
                    return "esri_itemInfoType_MapProjectMultiItem";
                }
            }
            
            /// <summary>
            /// 'Map layer' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_LayerItem {
                get {
                    return "esri_itemInfoType_LayerItem";
                }
            }
            
            /// <summary>
            /// 'Map table' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_TableItem {
                get {
                    return "esri_itemInfoType_TableItem";
                }
            }
            
            /// <summary>
            /// 'Custom Package' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_PackageProjectItem {
                get {
                    return "esri_itemInfoType_PackageProjectItem";
                }
            }
            
            /// <summary>
            /// 'Package' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_PackageItem {
                get {
                    return "esri_itemInfoType_PackageItem";
                }
            }
            
            /// <summary>
            /// 'Geodatabase' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_GDBItem {
                get {
                    return "esri_itemInfoType_GDBItem";
                }
            }
            
            /// <summary>
            /// 'Enterprise geodatabase' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_EGDBItem {
                get {
                    return "esri_itemInfoType_EGDBItem";
                }
            }
            
            /// <summary>
            /// 'Shapefile' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ShapefileItem {
                get {
                    return "esri_itemInfoType_ShapefileItem";
                }
            }
            
            /// <summary>
            /// 'Cad file' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_CadfileItem {
                get {
                    return "esri_itemInfoType_CadfileItem";
                }
            }
            
            /// <summary>
            /// 'Cad dataset' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_CadDatasetItem {
                get {
                    return "esri_itemInfoType_CadDatasetItem";
                }
            }
            
            /// <summary>
            /// 'Google earth file' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_googleEarthItem {
                get {
                    return "esri_itemInfoType_googleEarthItem";
                }
            }
            
            /// <summary>
            /// 'Service connection' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ServiceProjectItem {
                get {
                    return "esri_itemInfoType_ServiceProjectItem";
                }
            }
            
            /// <summary>
            /// 'Service' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ServiceItem {
                get {
                    return "esri_itemInfoType_ServiceItem";
                }
            }
            
            /// <summary>
            /// 'Service' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ServiceFolderItem {
                get {
                    // Three item types share the 'Service' label; match on the identifier.
                    return "esri_itemInfoType_ServiceFolderItem";
                }
            }
            
            /// <summary>
            /// 'Service' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ServiceContentItem {
                get {
                    return "esri_itemInfoType_ServiceContentItem";
                }
            }
            
            /// <summary>
            /// 'Raster dataset' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_RasterItem {
                get {
                    return "esri_itemInfoType_RasterItem";
                }
            }
            
            /// <summary>
            /// 'Tin dataset' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_TinItem {
                get {
                    return "esri_itemInfoType_TinItem";
                }
            }
            
            /// <summary>
            /// 'LAS dataset' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_LasDatasetItem {
                get {
                    return "esri_itemInfoType_LasDatasetItem";
                }
            }
            
            /// <summary>
            /// 'Folder connection' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_FolderConnectionItem {
                get {
                    return "esri_itemInfoType_FolderConnectionItem";
                }
            }
            
            /// <summary>
            /// 'Geodatabase connection' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_GDBProjectItem {
                get {
                    return "esri_itemInfoType_GDBProjectItem";
                }
            }
            
            /// <summary>
            /// 'Server connection' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_ServerConnectionProjectItem {
                get {
                    return "esri_itemInfoType_ServerConnectionProjectItem";
                }
            }
            
            /// <summary>
            /// 'Locator File' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_LocatorFileProjectItem {
                get {
                    return "esri_itemInfoType_LocatorFileProjectItem";
                }
            }
            
            /// <summary>
            /// 'This Computer' place item type reference
            /// </summary>
            public static string esri_itemInfoType_ComputerPlace {
                get {
                    // This is a place item type; its summary wording differs from the itemInfoType
                    // entries around it.
                    return "esri_itemInfoType_ComputerPlace";
                }
            }
            
            /// <summary>
            /// 'User content place' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_UserContentPlace {
                get {
                    return "esri_itemInfoType_UserContentPlace";
                }
            }
            
            /// <summary>
            /// 'User groups place' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_UserGroupsPlace {
                get {
                    return "esri_itemInfoType_UserGroupsPlace";
                }
            }
            
            /// <summary>
            /// 'All content place' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_AllContentPlace {
                get {
                    return "esri_itemInfoType_AllContentPlace";
                }
            }
            
            /// <summary>
            /// 'Living atlas place' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_LivingAtlasPlace {
                get {
                    return "esri_itemInfoType_LivingAtlasPlace";
                }
            }
            
            /// <summary>
            /// 'Online connection' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineProjectItem {
                get {
                    return "esri_itemInfoType_OnlineProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online item' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineItem {
                get {
                    return "esri_itemInfoType_OnlineItem";
                }
            }
            
            /// <summary>
            /// 'Online catalog service' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineCatalogServiceProjectItem {
                get {
                    return "esri_itemInfoType_OnlineCatalogServiceProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online Container Service' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineContainerServiceProjectItem {
                get {
                    return "esri_itemInfoType_OnlineContainerServiceProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online sub-layer' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineSubLayerProjectItem {
                get {
                    return "esri_itemInfoType_OnlineSubLayerProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online sub-tool' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineSubToolProjectItem {
                get {
                    return "esri_itemInfoType_OnlineSubToolProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online group layer' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineGroupLayerProjectItem {
                get {
                    return "esri_itemInfoType_OnlineGroupLayerProjectItem";
                }
            }
            
            /// <summary>
            /// 'Locators Item' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_LocatorsProjectItem {
                get {
                    return "esri_itemInfoType_LocatorsProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online group' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineGroupProjectItem {
                get {
                    return "esri_itemInfoType_OnlineGroupProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online livingAtlas' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineLivingAtlasProjectItem {
                get {
                    return "esri_itemInfoType_OnlineLivingAtlasProjectItem";
                }
            }
            
            /// <summary>
            /// 'Online folder' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_OnlineFolderProjectItem {
                get {
                    return "esri_itemInfoType_OnlineFolderProjectItem";
                }
            }
            
            /// <summary>
            /// 'An Esri item the SDK doesn't understand' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_SundryItem {
                get {
                    return "esri_itemInfoType_SundryItem";
                }
            }
            
            /// <summary>
            /// 'Displayunits Container' itemContainerType reference
            /// </summary>
            public static string esri_displayunits_projectContainer {
                get {
                    // This and the next entry are described as item container types, not item info
                    // types, although they sit in the same class.
                    return "esri_displayunits_projectContainer";
                }
            }
            
            /// <summary>
            /// 'Project Items from 'Project' tab' itemContainerType reference
            /// </summary>
            public static string project_gebrowse_place_project {
                get {
                    // This identifier does not begin with the esri prefix; it must still be used
                    // exactly as written.
                    return "project_gebrowse_place_project";
                }
            }
            
            /// <summary>
            /// 'Provides access to Reviewer Resources' itemInfoType reference
            /// </summary>
            public static string esri_dataReviewer_reviewerResourcesContainer {
                get {
                    return "esri_dataReviewer_reviewerResourcesContainer";
                }
            }
            
            /// <summary>
            /// 'Provides access to Reviewer Data' itemInfoType reference
            /// </summary>
            public static string esri_dataReviewer_reviewerBatchJobContainer {
                get {
                    return "esri_dataReviewer_reviewerBatchJobContainer";
                }
            }
            
            /// <summary>
            /// 'Reviewer Session Results Container' itemInfoType reference
            /// </summary>
            public static string esri_dataReviewer_SessionResults {
                get {
                    return "esri_dataReviewer_SessionResults";
                }
            }
            
            /// <summary>
            /// 'Reviewer Session Resources Container' itemInfoType reference
            /// </summary>
            public static string esri_dataReviewer_SessionResources {
                get {
                    return "esri_dataReviewer_SessionResources";
                }
            }
            
            /// <summary>
            /// 'Reviewer Batch Job' itemInfoType reference
            /// </summary>
            public static string esri_itemInfoType_dataReviewer_BatchJobProjectItem {
                get {
                    return "esri_itemInfoType_dataReviewer_BatchJobProjectItem";
                }
            }
            
            /// <summary>
            /// 'Reviewer Batch Job' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_batchjobs {
                get {
                    return "esri_browseDialogFilters_batchjobs";
                }
            }
            
            /// <summary>
            /// 'Reviewer Geodatabase' browse dialog filter reference.
            /// </summary>
            public static string esri_browseDialogFilters_geodatabases_Reviewer {
                get {
                    return "esri_browseDialogFilters_geodatabases_Reviewer";
                }
            }
            
            /// <summary>
            /// 'Data Templates' itemInfoType reference
            /// </summary>
            public static string esri_dataReviewer_dataTemplates {
                get {
                    return "esri_dataReviewer_dataTemplates";
                }
            }
            
            /// <summary>
            /// 'Construction point tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_point_tools {
                get {
                    return "esri_editing_construction_point_tools";
                }
            }
            
            /// <summary>
            /// 'Construction multipoint tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_multipoint_tools {
                get {
                    return "esri_editing_construction_multipoint_tools";
                }
            }
            
            /// <summary>
            /// 'Construction line tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_polyline_tools {
                get {
                    return "esri_editing_construction_polyline_tools";
                }
            }
            
            /// <summary>
            /// 'Construction polygon tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_polygon_tools {
                get {
                    return "esri_editing_construction_polygon_tools";
                }
            }
            
            /// <summary>
            /// 'Construction multipatch tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_multipatch_tools {
                get {
                    return "esri_editing_construction_multipatch_tools";
                }
            }
            
            /// <summary>
            /// 'Construction radial tools' tab reference.
            /// </summary>
            public static string esri_editing_construction_radial_tools {
                get {
                    return "esri_editing_construction_radial_tools";
                }
            }
            
            /// <summary>
            /// 'Construction tools for annotation with an associated rotation field' tab reference.
            /// </summary>
            public static string esri_editing_construction_annotation_tools {
                get {
                    return "esri_editing_construction_annotation_tools";
                }
            }
            
            /// <summary>
            /// 'Shared tool options shown on the construction panel' tab reference.
            /// </summary>
            public static string esri_editing_placement_tool_options {
                get {
                    return "esri_editing_placement_tool_options";
                }
            }
            
            /// <summary>
            /// 'Shared tool options shown on the construction panel' tab reference.
            /// </summary>
            public static string esri_editing_shape3d_tool_options {
                get {
                    // Three tool option tabs share one label; only the identifier separates the
                    // placement, 3D shape and densify options.
                    return "esri_editing_shape3d_tool_options";
                }
            }
            
            /// <summary>
            /// 'Shared tool options shown on the construction panel' tab reference.
            /// </summary>
            public static string esri_editing_densify_tool_options {
                get {
                    return "esri_editing_densify_tool_options";
                }
            }
            
            /// <summary>
            /// 'Geodatabase topology' tab reference.
            /// </summary>
            public static string esri_editing_gdbTopology {
                get {
                    return "esri_editing_gdbTopology";
                }
            }
            
            /// <summary>
            /// 'Geodatabase Parcel Fabric' tab reference.
            /// </summary>
            public static string esri_editing_gdbParcelFabric {
                get {
                    return "esri_editing_gdbParcelFabric";
                }
            }
            
            /// <summary>
            /// 'Error Inspector Preview' tab reference.
            /// </summary>
            public static string esri_editing_ErrorInspector_PreviewTab {
                get {
                    return "esri_editing_ErrorInspector_PreviewTab";
                }
            }
            
            /// <summary>
            /// 'Error Inspector Details' tab reference.
            /// </summary>
            public static string esri_editing_ErrorInspector_DetailsTab {
                get {
                    return "esri_editing_ErrorInspector_DetailsTab";
                }
            }
            
            /// <summary>
            /// 'Error Inspector Fix' tab reference.
            /// </summary>
            public static string esri_editing_ErrorInspector_FixTab {
                get {
                    return "esri_editing_ErrorInspector_FixTab";
                }
            }
            
            /// <summary>
            /// 'Tools for working with point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointIdentity {
                get {
                    // Many transformation tabs share a label; the identifier suffix alone names
                    // the specific transformation.
                    return "esri_editing_transformation_pointIdentity";
                }
            }
            
            /// <summary>
            /// 'Tools for working with point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointPrimaryIdentity {
                get {
                    return "esri_editing_transformation_pointPrimaryIdentity";
                }
            }
            
            /// <summary>
            /// 'Tools for working with end of line point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtEndOfLine {
                get {
                    return "esri_editing_transformation_pointAtEndOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with beginning of line point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtBeginningOfLine {
                get {
                    return "esri_editing_transformation_pointAtBeginningOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with beginning of radial point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtBeginningOfRadial {
                get {
                    return "esri_editing_transformation_pointAtBeginningOfRadial";
                }
            }
            
            /// <summary>
            /// 'Tools for working with middle of line point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtNotEndOfLine {
                get {
                    return "esri_editing_transformation_pointAtNotEndOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with middle of line point features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtNotBeginningOfLine {
                get {
                    return "esri_editing_transformation_pointAtNotBeginningOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with line features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtInteriorVertices {
                get {
                    return "esri_editing_transformation_pointAtInteriorVertices";
                }
            }
            
            /// <summary>
            /// 'Tools for working with line features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtAllVerticesOfLine {
                get {
                    return "esri_editing_transformation_pointAtAllVerticesOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with line features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtIntersectionVerticesOfLine {
                get {
                    return "esri_editing_transformation_pointAtIntersectionVerticesOfLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with line features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_offsetLine {
                get {
                    return "esri_editing_transformation_offsetLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with line features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_offsetPrimaryLine {
                get {
                    return "esri_editing_transformation_offsetPrimaryLine";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_bufferPointToPolygon {
                get {
                    return "esri_editing_transformation_bufferPointToPolygon";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_bufferLineToPolygon {
                get {
                    return "esri_editing_transformation_bufferLineToPolygon";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_bufferPolygonToPolygon {
                get {
                    return "esri_editing_transformation_bufferPolygonToPolygon";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_twoPointLines {
                get {
                    return "esri_editing_transformation_twoPointLines";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_polygonVertices {
                get {
                    return "esri_editing_transformation_polygonVertices";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtPolygonNotStart {
                get {
                    return "esri_editing_transformation_pointAtPolygonNotStart";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtPolygonCentroid {
                get {
                    return "esri_editing_transformation_pointAtPolygonCentroid";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_pointAtPolygonStart {
                get {
                    return "esri_editing_transformation_pointAtPolygonStart";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_polygonBoundary {
                get {
                    return "esri_editing_transformation_polygonBoundary";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_polygonBoundaryTwoPoint {
                get {
                    return "esri_editing_transformation_polygonBoundaryTwoPoint";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_polygonIdentity {
                get {
                    return "esri_editing_transformation_polygonIdentity";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_polygonPrimaryIdentity {
                get {
                    return "esri_editing_transformation_polygonPrimaryIdentity";
                }
            }
            
            /// <summary>
            /// 'Tools for working with polygon features' tab reference.
            /// </summary>
            public static string esri_editing_transformation_connectionPoint {
                get {
                    return "esri_editing_transformation_connectionPoint";
                }
            }
            
            /// <summary>
            /// 'TopologyFixToolOverlayControl_EmbeddableControl' control reference.
            /// </summary>
            public static string TopologyFixToolOverlayControl_EmbeddableControl {
                get {
                    // This control identifier has no esri prefix and is returned exactly as
                    // written.
                    return "TopologyFixToolOverlayControl_EmbeddableControl";
                }
            }
            
            /// <summary>
            /// 'esri_moveable_mapcontrol' control reference.
            /// </summary>
            public static string esri_moveable_mapcontrol {
                get {
                    return "esri_moveable_mapcontrol";
                }
            }
            
            /// <summary>
            /// 'Templates embedded control' control reference.
            /// </summary>
            public static string esri_editing_templateList {
                get {
                    return "esri_editing_templateList";
                }
            }
            
            /// <summary>
            /// 'Attributes embedded control' control reference.
            /// </summary>
            public static string esri_editing_attributes {
                get {
                    return "esri_editing_attributes";
                }
            }
            
            /// <summary>
            /// 'Inspector embedded control' control reference.
            /// </summary>
            public static string esri_editing_inspector {
                get {
                    return "esri_editing_inspector";
                }
            }
            
            /// <summary>
            /// 'Merge embedded control' control reference.
            /// </summary>
            public static string esri_editing_mergeEmbedded {
                get {
                    return "esri_editing_mergeEmbedded";
                }
            }
            
            /// <summary>
            /// 'Reshape embedded control' control reference.
            /// </summary>
            public static string esri_editing_reshapeEmbedded {
                get {
                    return "esri_editing_reshapeEmbedded";
                }
            }
            
            /// <summary>
            /// 'Split polygon embedded control' control reference.
            /// </summary>
            public static string esri_editing_splitEmbedded {
                get {
                    return "esri_editing_splitEmbedded";
                }
            }
            
            /// <summary>
            /// 'Split line embedded control' control reference.
            /// </summary>
            public static string esri_editing_splitLineEmbedded {
                get {
                    return "esri_editing_splitLineEmbedded";
                }
            }
            
            /// <summary>
            /// 'Right angle embedded control' control reference.
            /// </summary>
            public static string esri_editing_rightAngleEmbedded {
                get {
                    return "esri_editing_rightAngleEmbedded";
                }
            }
            
            /// <summary>
            /// 'Split tool embedded control' control reference.
            /// </summary>
            public static string esri_editing_splitToolEmbedded {
                get {
                    return "esri_editing_splitToolEmbedded";
                }
            }
            
            /// <summary>
            /// 'Move embedded control' control reference.
            /// </summary>
            public static string esri_editing_moveEmbedded {
                get {
                    return "esri_editing_moveEmbedded";
                }
            }
            
            /// <summary>
            /// 'Rotate embedded control' control reference.
            /// </summary>
            public static string esri_editing_rotateEmbedded {
                get {
                    return "esri_editing_rotateEmbedded";
                }
            }
            
            /// <summary>
            /// 'Scale embedded control' control reference.
            /// </summary>
            public static string esri_editing_scaleEmbedded {
                get {
                    return "esri_editing_scaleEmbedded";
                }
            }
            
            /// <summary>
            /// 'Modify embedded control' control reference.
            /// </summary>
            public static string esri_editing_modifyEmbedded {
                get {
                    return "esri_editing_modifyEmbedded";
                }
            }
            
            /// <summary>
            /// 'Replace embedded control' control reference.
            /// </summary>
            public static string esri_editing_replaceEmbedded {
                get {
                    return "esri_editing_replaceEmbedded";
                }
            }
            
            /// <summary>
            /// 'Continue embedded control' control reference.
            /// </summary>
            public static string esri_editing_continueEmbedded {
                get {
                    return "esri_editing_continueEmbedded";
                }
            }
            
            /// <summary>
            /// 'Duplicate embedded control' control reference.
            /// </summary>
            public static string esri_editing_duplicateEmbedded {
                get {
                    return "esri_editing_duplicateEmbedded";
                }
            }
            
            /// <summary>
            /// 'Transform embedded control' control reference.
            /// </summary>
            public static string esri_editing_transformEmbedded {
                get {
                    return "esri_editing_transformEmbedded";
                }
            }
            
            /// <summary>
            /// 'Clip embedded control' control reference.
            /// </summary>
            public static string esri_editing_clipEmbedded {
                get {
                    return "esri_editing_clipEmbedded";
                }
            }
            
            /// <summary>
            /// 'Planarize embedded control' control reference.
            /// </summary>
            public static string esri_editing_planarizeEmbedded {
                get {
                    return "esri_editing_planarizeEmbedded";
                }
            }
            
            /// <summary>
            /// 'Move To embedded control' control reference.
            /// </summary>
            public static string esri_editing_moveToEmbedded {
                get {
                    return "esri_editing_moveToEmbedded";
                }
            }
            
            /// <summary>
            /// 'Explode embedded control' control reference.
            /// </summary>
            public static string esri_editing_explodeEmbedded {
                get {
                    return "esri_editing_explodeEmbedded";
                }
            }
            
            /// <summary>
            /// 'Interactive Explode embedded control' control reference.
            /// </summary>
            public static string esri_editing_interactiveExplodeEmbedded {
                get {
                    return "esri_editing_interactiveExplodeEmbedded";
                }
            }
            
            /// <summary>
            /// 'Buffer embedded control' control reference.
            /// </summary>
            public static string esri_editing_bufferEmbedded {
                get {
                    return "esri_editing_bufferEmbedded";
                }
            }
            
            /// <summary>
            /// 'Extend embedded control' control reference.
            /// </summary>
            public static string esri_editing_extendEmbedded {
                get {
                    return "esri_editing_extendEmbedded";
                }
            }
            
            /// <summary>
            /// 'Editing toolset view' control reference.
            /// </summary>
            public static string esri_editing_EditingView {
                get {
                    return "esri_editing_EditingView";
                }
            }
            
            /// <summary>
            /// 'Editing tools layout state provider' control reference.
            /// </summary>
            public static string esri_editing_tablePane_state_provider {
                get {
                    return "esri_editing_tablePane_state_provider";
                }
            }
            
            /// <summary>
            /// 'Browse dataset control from Pencil' control reference.
            /// </summary>
            public static string CLSID_MdDatasetCtrlPencil {
                get {
                    // The CLSID-prefixed values are plain text identifiers returned verbatim, not
                    // parsed or converted.
                    return "CLSID_MdDatasetCtrlPencil";
                }
            }
            
            /// <summary>
            /// 'Browse dataset control' control reference.
            /// </summary>
            public static string CLSID_MdDatasetCtrl {
                get {
                    return "CLSID_MdDatasetCtrl";
                }
            }
            
            /// <summary>
            /// 'Browse feature resource control' control reference.
            /// </summary>
            public static string CLSID_MdFRSCtrl {
                get {
                    return "CLSID_MdFRSCtrl";
                }
            }
            
            /// <summary>
            /// 'Browse resource control' control reference.
            /// </summary>
            public static string CLSID_MdRSCtrl {
                get {
                    return "CLSID_MdRSCtrl";
                }
            }
            
            /// <summary>
            /// 'Field control' control reference.
            /// </summary>
            public static string CLSID_MdFieldCtrl {
                get {
                    return "CLSID_MdFieldCtrl";
                }
            }
            
            /// <summary>
            /// 'Field multi-control' control reference.
            /// </summary>
            public static string CLSID_MdFieldListCtrl {
                get {
                    return "CLSID_MdFieldListCtrl";
                }
            }
            
            /// <summary>
            /// 'Make Query table control' control reference.
            /// </summary>
            public static string CLSID_MdMakeQueryTableCtrl {
                get {
                    return "CLSID_MdMakeQueryTableCtrl";
                }
            }
            
            /// <summary>
            /// 'Linear unit control' control reference.
            /// </summary>
            public static string CLSID_MdLinearUnitCtrl {
                get {
                    return "CLSID_MdLinearUnitCtrl";
                }
            }
            
            /// <summary>
            /// 'Areal unit control' control reference.
            /// </summary>
            public static string CLSID_MdAreaUnitCtrl {
                get {
                    return "CLSID_MdAreaUnitCtrl";
                }
            }
            
            /// <summary>
            /// 'GP Time Unit Inline Control' control reference.
            /// </summary>
            public static string GPTimeUnit {
                get {
                    // This identifier follows neither the esri nor the CLSID pattern and is used
                    // as written.
                    return "GPTimeUnit";
                }
            }
            
            /// <summary>
            /// 'Edit only control' control reference.
            /// </summary>
            public static string CLSID_MdLongCtrl {
                get {
                    return "CLSID_MdLongCtrl";
                }
            }
            
            /// <summary>
            /// 'Double edit only control' control reference.
            /// </summary>
            public static string CLSID_MdDoubleCtrl {
                get {
                    return "CLSID_MdDoubleCtrl";
                }
            }
            
            /// <summary>
            /// 'Boolean control' control reference.
            /// </summary>
            public static string CLSID_MdBooleanCtrl {
                get {
                    return "CLSID_MdBooleanCtrl";
                }
            }
            
            /// <summary>
            /// 'Z Domain control' control reference.
            /// </summary>
            public static string CLSID_MdZDomainCtrl {
                get {
                    return "CLSID_MdZDomainCtrl";
                }
            }
            
            /// <summary>
            /// 'M Domain control' control reference.
            /// </summary>
            public static string CLSID_MdMDomainCtrl {
                get {
                    return "CLSID_MdMDomainCtrl";
                }
            }
            
            /// <summary>
            /// 'Z Domain control' control reference.
            /// </summary>
            public static string CLSID_MdXYDomainCtrl {
                get {
                    // Returns the XY domain identifier, which is distinct from the Z domain
                    // identifier despite the matching summary.
                    return "CLSID_MdXYDomainCtrl";
                }
            }
            
            /// <summary>
            /// 'Raster GDB Tile Env browse control' control reference.
            /// </summary>
            public static string CLSID_MdRasterGDBEnvTileSizeCtrl {
                get {
                    return "CLSID_MdRasterGDBEnvTileSizeCtrl";
                }
            }
            
            /// <summary>
            /// 'Multi-Control own control' control reference.
            /// </summary>
            public static string CLSID_MdCompositeCtrl {
                get {
                    return "CLSID_MdCompositeCtrl";
                }
            }
            
            /// <summary>
            /// 'Generic List Inline control' control reference.
            /// </summary>
            public static string CLSID_MdListCtrl {
                get {
                    return "CLSID_MdListCtrl";
                }
            }
            
            /// <summary>
            /// 'Generic table control' control reference.
            /// </summary>
            public static string CLSID_MdTableCtrl {
                get {
                    return "CLSID_MdTableCtrl";
                }
            }
            
            /// <summary>
            /// 'Generic table control' control reference.
            /// </summary>
            public static string CLSID_MdTableCtrl_Copy {
                get {
                    // The _Copy suffix makes this a separate identifier from the table control
                    // above, even though both share a label.
                    return "CLSID_MdTableCtrl_Copy";
                }
            }
            
            /// <summary>
            /// 'Generic simple table control' control reference.
            /// </summary>
            public static string CLSID_MdSimpleTableCtrl {
                get {
                    return "CLSID_MdSimpleTableCtrl";
                }
            }
            
            /// <summary>
            /// 'Generic simple table control modified for stack view' control reference.
            /// </summary>
            public static string CLSID_MdSimpleTableCtrl_stack_view {
                get {
                    // The stack view suffix makes this a separate identifier from the simple table
                    // control.
                    return "CLSID_MdSimpleTableCtrl_stack_view";
                }
            }
            
            /// <summary>
            /// 'Attribute map control' control reference.
            /// </summary>
            public static string CLSID_MdAttributeMapCtrl {
                get {
                    return "CLSID_MdAttributeMapCtrl";
                }
            }
            
            /// <summary>
            /// 'Multi-Control' control reference.
            /// </summary>
            public static string CLSID_MdMultiCtrl {
                get {
                    return "CLSID_MdMultiCtrl";
                }
            }
            
            /// <summary>
            /// '3D analyst multi-format control' control reference.
            /// </summary>
            public static string CLSID_Md3DaMultiFFCtrl {
                get {
                    return "CLSID_Md3DaMultiFFCtrl";
                }
            }
            
            /// <summary>
            /// 'Value table control' control reference.
            /// </summary>
            public static string CLSID_MdValueTableCtrl {
                get {
                    return "CLSID_MdValueTableCtrl";
                }
            }
            
            /// <summary>
            /// 'More Widely Used Where Clause Expression control' control reference.
            /// </summary>
            public static string CLSID_MdWhereClauseCtrl {
                get {
                    return "CLSID_MdWhereClauseCtrl";
                }
            }
            
            /// <summary>
            /// 'More Widely Used Where Clause Expression control' control reference.
            /// </summary>
            public static string CLSID_MdWhereClauseCtrl2 {
                get {
                    // Shares its label with the where clause control above; the trailing 2 is part
                    // of the identifier.
                    return "CLSID_MdWhereClauseCtrl2";
                }
            }
            
            /// <summary>
            /// 'Generic browse file control' control reference.
            /// </summary>
            public static string CLSID_MdFileCtrl {
                get {
                    return "CLSID_MdFileCtrl";
                }
            }
            
            /// <summary>
            /// 'Point control' control reference.
            /// </summary>
            public static string CLSID_MdPointCtrl {
                get {
                    return "CLSID_MdPointCtrl";
                }
            }
            
            /// <summary>
            /// 'Random distribution inline control' control reference.
            /// </summary>
            public static string CLSID_MdRandomDistributionCtrl {
                get {
                    return "CLSID_MdRandomDistributionCtrl";
                }
            }
            
            /// <summary>
            /// 'Extent control 2' control reference.
            /// </summary>
            public static string CLSID_MdExtent2Ctrl {
                get {
                    // Extent2 and Extent are different identifiers; the digit is not a version
                    // number that can be dropped.
                    return "CLSID_MdExtent2Ctrl";
                }
            }
            
            /// <summary>
            /// 'Extent control' control reference.
            /// </summary>
            public static string CLSID_MdExtentCtrl {
                get {
                    return "CLSID_MdExtentCtrl";
                }
            }
            
            /// <summary>
            /// 'Default envelope control' control reference.
            /// </summary>
            public static string CLSID_MdEnvelopeCtrl {
                get {
                    return "CLSID_MdEnvelopeCtrl";
                }
            }
            
            /// <summary>
            /// 'Random Generator Inline control' control reference.
            /// </summary>
            public static string CLSID_MdRandomGeneratorCtrl {
                get {
                    return "CLSID_MdRandomGeneratorCtrl";
                }
            }
            
            /// <summary>
            /// 'Field info control' control reference.
            /// </summary>
            public static string CLSID_MdFieldInfoCtrl {
                get {
                    return "CLSID_MdFieldInfoCtrl";
                }
            }
            
            /// <summary>
            /// 'Field map control' control reference.
            /// </summary>
            public static string CLSID_MdFieldMapCtrl {
                get {
                    return "CLSID_MdFieldMapCtrl";
                }
            }
            
            /// <summary>
            /// 'SpatialReference Inline Control' control reference.
            /// </summary>
            public static string CLSID_MdSlpkToolSpatialReferenceCtrl {
                get {
                    return "CLSID_MdSlpkToolSpatialReferenceCtrl";
                }
            }
            
            /// <summary>
            /// 'SpatialReference Inline Control' control reference.
            /// </summary>
            public static string CLSID_MdSpatialReferenceCtrl {
                get {
                    // Three spatial reference controls share one label; each identifier is
                    // distinct.
                    return "CLSID_MdSpatialReferenceCtrl";
                }
            }
            
            /// <summary>
            /// 'SpatialReference Inline Control' control reference.
            /// </summary>
            public static string CLSID_MdEnvSpatRefCtrl {
                get {
                    return "CLSID_MdEnvSpatRefCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Cell Size control' control reference.
            /// </summary>
            public static string CLSID_MdSaCellSizeCtrl {
                get {
                    return "CLSID_MdSaCellSizeCtrl";
                }
            }
            
            /// <summary>
            /// 'Raster Calculator Control' control reference.
            /// </summary>
            public static string CLSID_MdCalculatorCtrl {
                get {
                    return "CLSID_MdCalculatorCtrl";
                }
            }
            
            /// <summary>
            /// 'Python Code Block Inline control' control reference.
            /// </summary>
            public static string CLSID_Python_CodeBlockCtrl {
                get {
                    return "CLSID_Python_CodeBlockCtrl";
                }
            }
            
            /// <summary>
            /// 'Password Control' control reference.
            /// </summary>
            public static string CLSID_MdPasswordCtrl {
                get {
                    return "CLSID_MdPasswordCtrl";
                }
            }
            
            /// <summary>
            /// 'Password Control' control reference.
            /// </summary>
            public static string CLSID_MdStringHiddenCtrl {
                get {
                    // Shares the 'Password Control' label with the entry above but returns a
                    // different identifier.
                    return "CLSID_MdStringHiddenCtrl";
                }
            }
            
            /// <summary>
            /// 'Date Control' control reference.
            /// </summary>
            public static string CLSID_MdDateCtrl {
                get {
                    return "CLSID_MdDateCtrl";
                }
            }
            
            /// <summary>
            /// '' control reference.
            /// </summary>
            public static string CLSID_MdTextEditorCtrl {
                get {
                    // The summary label is empty, so the identifier is the only description this
                    // entry has.
                    return "CLSID_MdTextEditorCtrl";
                }
            }
            
            /// <summary>
            /// 'Geostatistical Analyst Search Neighborhood' control reference.
            /// </summary>
            public static string CLSID_MDGASearchNeighborhoodCtrl {
                get {
                    // The MDGA prefix uses a capital D, unlike the Md entries; match its case
                    // exactly.
                    return "CLSID_MDGASearchNeighborhoodCtrl";
                }
            }
            
            /// <summary>
            /// 'GA Multi DatasetControl' control reference.
            /// </summary>
            public static string CLSID_MDGAMultiDatasetCtrl {
                get {
                    return "CLSID_MDGAMultiDatasetCtrl";
                }
            }
            
            /// <summary>
            /// ' Spatial Analysis Radius/Annulus' control reference.
            /// </summary>
            public static string CLSID_MdSaRadiusCtrl {
                get {
                    return "CLSID_MdSaRadiusCtrl";
                }
            }
            
            /// <summary>
            /// ' Spatial Analysis Neighborhood' control reference.
            /// </summary>
            public static string CLSID_MdSaNeighborhoodCtrl {
                get {
                    return "CLSID_MdSaNeighborhoodCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Weight Control' control reference.
            /// </summary>
            public static string CLSID_MdSaHFactorCtrl {
                get {
                    return "CLSID_MdSaHFactorCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Vertical Factor Control' control reference.
            /// </summary>
            public static string CLSID_MdSaVFactorCtrl {
                get {
                    return "CLSID_MdSaVFactorCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Fuzzy Function Control' control reference.
            /// </summary>
            public static string CLSID_MdSaFuzzyFunctionCtrl {
                get {
                    return "CLSID_MdSaFuzzyFunctionCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Semi Variogram Control' control reference.
            /// </summary>
            public static string CLSID_MdSaSemiVariogramCtrl {
                get {
                    return "CLSID_MdSaSemiVariogramCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Weighted Overlay Control' control reference.
            /// </summary>
            public static string CLSID_MdSaWeightedOverlayCtrl {
                get {
                    return "CLSID_MdSaWeightedOverlayCtrl";
                }
            }
            
            /// <summary>
            /// 'Spatial Analysis Reclass Value Table Control' control reference.
            /// </summary>
            public static string CLSID_MdSaReclassCtrl {
                get {
                    return "CLSID_MdSaReclassCtrl";
                }
            }
        }
    }
}
