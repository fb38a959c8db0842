/*
 * Exposes string keys as static read-only properties of two nested static classes, DAML.Component
 * and DAML.Condition, and each property shown returns a literal spelled exactly like its own
 * identifier. Callers can name a key through a member the compiler checks instead of typing the
 * literal, so a misspelled member fails to build while a misspelled literal would not. Nothing is
 * stored or computed. Each getter is expression-bodied, there is no shared state, and the members
 * can be read in any order. C# interns string literals, so repeated reads return the same string
 * instance.
 */
namespace ArcGIS.Desktop.Framework
{
    public static partial class DAML
    {
        public static partial class Component
        {
            /// <summary>
            /// The CLSID_-prefixed keys come first. Like every key here, the getter only hands back
            /// the identifier text: reading DAML.Component.CLSID_MdStringCtrl yields
            /// "CLSID_MdStringCtrl", and no class id is resolved or looked up.
            /// </summary>
            public static string CLSID_MdRasterGDBEnvPyramidCtrl => "CLSID_MdRasterGDBEnvPyramidCtrl";
            public static string CLSID_MdRasterGDBEnvStatisticsCtrl => "CLSID_MdRasterGDBEnvStatisticsCtrl";
            /// <summary>
            /// These are properties rather than const fields, so they cannot appear in switch case
            /// labels or attribute arguments, which need compile-time constants. Where a constant
            /// is needed, a caller can write
            /// nameof(DAML.Component.CLSID_MdRasterGDBEnvCompressionCtrl), which gives the same
            /// text because value and name match.
            /// </summary>
            public static string CLSID_MdRasterGDBEnvCompressionCtrl => "CLSID_MdRasterGDBEnvCompressionCtrl";
            /// <summary>
            /// The compiler does not tie the literal to the property name. Renaming one of these
            /// members keeps nameof and the returned value in step only if the literal is edited
            /// the same way.
            /// </summary>
            public static string CLSID_MdCellSizeXYCtrl => "CLSID_MdCellSizeXYCtrl";
            public static string CLSID_MdRasterTypeCtrl => "CLSID_MdRasterTypeCtrl";
            public static string CLSID_MdRasterInputCtrl => "CLSID_MdRasterInputCtrl";
            /// <summary>
            /// CLSID_MdAssignFieldAlias2Ctrl is declared before CLSID_MdAssignFieldAliasCtrl.
            /// Declaration order has no effect here, since each property is independent and reads
            /// nothing else.
            /// </summary>
            public static string CLSID_MdAssignFieldAlias2Ctrl => "CLSID_MdAssignFieldAlias2Ctrl";
            public static string CLSID_MdAssignFieldAliasCtrl => "CLSID_MdAssignFieldAliasCtrl";
            public static string CLSID_MdCLFieldMapCtrl => "CLSID_MdCLFieldMapCtrl";
            public static string CLSID_MdCLSelectionCriteriaCtrl => "CLSID_MdCLSelectionCriteriaCtrl";
            public static string CLSID_MdSaTimeConfigCtrl => "CLSID_MdSaTimeConfigCtrl";
            /// <summary>
            /// This key lacks the Md segment its neighbours carry, but its value still copies the
            /// identifier verbatim, so "CLSID_NAClassFieldMapCtrl" is the exact string callers must
            /// compare against.
            /// </summary>
            public static string CLSID_NAClassFieldMapCtrl => "CLSID_NAClassFieldMapCtrl";
            public static string CLSID_MdSaTransformationFunctionCtrl => "CLSID_MdSaTransformationFunctionCtrl";
            public static string CLSID_MdSaRasterCalcCtrl => "CLSID_MdSaRasterCalcCtrl";
            public static string CLSID_LreEventPropertiesCtrl => "CLSID_LreEventPropertiesCtrl";
            public static string CLSID_MdGeoTransformationCtrl => "CLSID_MdGeoTransformationCtrl";
            /// <summary>
            /// This key ends in "Type" rather than "Ctrl". A filter built on EndsWith("Ctrl") over
            /// this group would skip it, even though it shares the CLSID_ prefix.
            /// </summary>
            public static string CLSID_GP3DAInterpolateType => "CLSID_GP3DAInterpolateType";
            public static string CLSID_FMEDatasetCtrl => "CLSID_FMEDatasetCtrl";
            public static string CLSID_MdStringCtrl => "CLSID_MdStringCtrl";
            /// <summary>
            /// The leading underscore is part of the value: "_consume_always" starts with '_'.
            /// Dropping it from the literal, or trimming it at a call site, would make the string
            /// differ from the name.
            /// </summary>
            public static string _consume_always => "_consume_always";
            /// <summary>
            /// The same applies to "_geocoding" and "_na". Each returns its underscore-led
            /// identifier unchanged, and each is a separate literal, so none derives from another.
            /// </summary>
            public static string _geocoding => "_geocoding";
            public static string _na => "_na";
            /// <summary>
            /// The DE-prefixed keys start here. The == operator on strings is ordinal and
            /// case-sensitive, so DAML.Component.DETin == "DETin" is true while
            /// DAML.Component.DETin == "detin" is false.
            /// </summary>
            public static string DEDatasetType => "DEDatasetType";
            public static string DEAddressLocator => "DEAddressLocator";
            public static string DECadastralFabric => "DECadastralFabric";
            public static string DECadDrawingDataset => "DECadDrawingDataset";
            public static string DECatalogRoot => "DECatalogRoot";
            public static string DEDbaseTable => "DEDbaseTable";
            public static string DEDiskConnection => "DEDiskConnection";
            public static string DEUtilityNetwork => "DEUtilityNetwork";
            public static string DEFeatureClass => "DEFeatureClass";
            public static string DEFeatureDataset => "DEFeatureDataset";
            public static string DEFolder => "DEFolder";
            public static string DEGeoDataServer => "DEGeoDataServer";
            /// <summary>
            /// C# rejects two members of one class with the same name, and value equals name here.
            /// Two properties in this class could only return the same string if one of them had a
            /// literal that does not match its own name.
            /// </summary>
            public static string DEGeoDatasetType => "DEGeoDatasetType";
            public static string DEGeometricNetwork => "DEGeometricNetwork";
            public static string DEGlobeServer => "DEGlobeServer";
            public static string DEGPServer => "DEGPServer";
            public static string DEImageServer => "DEImageServer";
            public static string DELasDataset => "DELasDataset";
            public static string DELayer => "DELayer";
            public static string DELink => "DELink";
            public static string DEMapDocument => "DEMapDocument";
            public static string DEMapServer => "DEMapServer";
            public static string DEMosaicDataset => "DEMosaicDataset";
            public static string DENetworkDataset => "DENetworkDataset";
            public static string DEPrjFile => "DEPrjFile";
            /// <summary>
            /// DERasterBand, DERasterCatalog and DERasterDataset share the "DERaster" prefix. A
            /// StartsWith("DERaster") test matches all three, so only an equality test picks out
            /// one of them.
            /// </summary>
            public static string DERasterBand => "DERasterBand";
            public static string DERasterCatalog => "DERasterCatalog";
            public static string DERasterDataset => "DERasterDataset";
            public static string DERelationshipClass => "DERelationshipClass";
            /// <summary>
            /// DENetworkDiagram and DEDiagramDataset sit between DERelationshipClass and
            /// DEShapeFile. Their position carries no meaning, since nothing reads these members by
            /// order or index.
            /// </summary>
            public static string DENetworkDiagram => "DENetworkDiagram";
            public static string DEDiagramDataset => "DEDiagramDataset";
            public static string DEShapeFile => "DEShapeFile";
            public static string DETable => "DETable";
            public static string DETerrain => "DETerrain";
            public static string DETextFile => "DETextFile";
            public static string DETin => "DETin";
            public static string DEToolbox => "DEToolbox";
            public static string DETool => "DETool";
            public static string DETopology => "DETopology";
            /// <summary>
            /// DEType, like its neighbours, is a plain getter. Reading it runs the expression body,
            /// which returns the interned literal and allocates nothing.
            /// </summary>
            public static string DEType => "DEType";
            public static string DEWCSCoverage => "DEWCSCoverage";
            public static string DEWMSMap => "DEWMSMap";
            public static string DEWorkspace => "DEWorkspace";
            /// <summary>
            /// The GP-prefixed keys start here. Each read calls the getter rather than a field,
            /// which also means a caller compiled against these members sees a changed literal
            /// without itself being recompiled, unlike an inlined const.
            /// </summary>
            public static string GPCadastralFabricLayer => "GPCadastralFabricLayer";
            public static string GPFeatureLayer => "GPFeatureLayer";
            public static string GPFeatureRecordSetLayer => "GPFeatureRecordSetLayer";
            public static string GPAnnotationLayer => "GPAnnotationLayer";
            public static string GPDimensionLayer => "GPDimensionLayer";
            /// <summary>
            /// GPGALayer is taken as it stands. Its value is the six-character text "GPGALayer"
            /// with no further expansion.
            /// </summary>
            public static string GPGALayer => "GPGALayer";
            public static string GPLasDatasetLayer => "GPLasDatasetLayer";
            public static string GPLayer => "GPLayer";
            public static string GPMap => "GPMap";
            public static string GPMosaicLayer => "GPMosaicLayer";
            public static string GPNALayer => "GPNALayer";
            public static string GPNetworkDatasetLayer => "GPNetworkDatasetLayer";
            public static string GPRasterLayer => "GPRasterLayer";
            /// <summary>
            /// "GPSAGeoData" is a prefix of "GPSAGeoDataWithSqlite". A StartsWith check against the
            /// first therefore also accepts the second, and only an equality test separates them.
            /// </summary>
            public static string GPSACellSize => "GPSACellSize";
            public static string GPSAGeoData => "GPSAGeoData";
            public static string GPSAGeoDataWithSqlite => "GPSAGeoDataWithSqlite";
            public static string GPTableView => "GPTableView";
            public static string GPTerrainLayer => "GPTerrainLayer";
            public static string GPTinLayer => "GPTinLayer";
            public static string GPTopologyLayer => "GPTopologyLayer";
            /// <summary>
            /// These three keys begin with "_gpDefault" and end with "Tools". A case-sensitive
            /// prefix test on "_gpDefault" matches exactly these three among the shown Component
            /// members.
            /// </summary>
            public static string _gpDefaultProjectTools => "_gpDefaultProjectTools";
            public static string _gpDefaultGalleryTools => "_gpDefaultGalleryTools";
            public static string _gpDefaultCadGalleryTools => "_gpDefaultCadGalleryTools";
            /// <summary>
            /// Casing in these lower-case-prefixed keys is significant under ordinal comparison.
            /// "esri_geoprocessing_history" is also a prefix of "esri_geoprocessing_history_ctrl",
            /// so a StartsWith test on the first matches both.
            /// </summary>
            public static string esri_geoprocessing_container => "esri_geoprocessing_container";
            public static string esri_geoprocessing_history => "esri_geoprocessing_history";
            public static string esri_geoprocessing_history_ctrl => "esri_geoprocessing_history_ctrl";
            public static string esri_itemInfoType_GeoprocessingProjectItem => "esri_itemInfoType_GeoprocessingProjectItem";
            /// <summary>
            /// Six keys share the "_browseDialogFilters_" segment and differ only after it. Each is
            /// its own literal, so adding a member here needs a new property, not a change to a
            /// shared prefix.
            /// </summary>
            public static string esri_browseDialogFilters_gpcomposite => "esri_browseDialogFilters_gpcomposite";
            public static string esri_browseDialogFilters_gp_datasets => "esri_browseDialogFilters_gp_datasets";
            public static string esri_browseDialogFilters_mosaic_selectable => "esri_browseDialogFilters_mosaic_selectable";
            public static string esri_browseDialogFilters_gp_layerfiles => "esri_browseDialogFilters_gp_layerfiles";
            public static string esri_browseDialogFilters_composite_rasters => "esri_browseDialogFilters_composite_rasters";
            public static string esri_browseDialogFilters_cad_worldFiles => "esri_browseDialogFilters_cad_worldFiles";
            /// <summary>
            /// The layouts and reports drawing-order keys differ only in their second segment.
            /// Swapping one property for the other still compiles and silently returns the other
            /// key.
            /// </summary>
            public static string esri_layouts_DrawingOrderView => "esri_layouts_DrawingOrderView";
            public static string esri_layouts_TypeOrderView => "esri_layouts_TypeOrderView";
            public static string esri_layouts_MapFrameOrderView => "esri_layouts_MapFrameOrderView";
            public static string esri_layouts_MapSeriesView => "esri_layouts_MapSeriesView";
            /// <summary>
            /// The reports group has no MapFrameOrderView or MapSeriesView counterpart among the
            /// shown members. The two groups are just separate lists of literals.
            /// </summary>
            public static string esri_reports_DrawingOrderView => "esri_reports_DrawingOrderView";
            public static string esri_reports_TypeOrderView => "esri_reports_TypeOrderView";
            /// <summary>
            /// The two container keys end in lower-case "container". This differs in case from the
            /// unprefixed MapContainer, StyleContainer and WorkflowConnectionContainer further
            /// down.
            /// </summary>
            public static string esri_layouts_container => "esri_layouts_container";
            public static string esri_reports_container => "esri_reports_container";
            public static string esri_itemInfoType_LayoutProjectItem => "esri_itemInfoType_LayoutProjectItem";
            public static string esri_itemInfoType_ReportProjectItem => "esri_itemInfoType_ReportProjectItem";
            public static string esri_layout_styleFileManagerProps => "esri_layout_styleFileManagerProps";
            /// <summary>
            /// The mapping view keys all end in "View". An ordinal EndsWith("View") over this run
            /// matches each of them but not the bookmarks and locate keys that follow.
            /// </summary>
            public static string esri_mapping_OrthoMappingView => "esri_mapping_OrthoMappingView";
            public static string esri_mapping_DrawingOrderView => "esri_mapping_DrawingOrderView";
            public static string esri_mapping_DataSourceView => "esri_mapping_DataSourceView";
            public static string esri_mapping_SelectionView => "esri_mapping_SelectionView";
            public static string esri_mapping_SnappingView => "esri_mapping_SnappingView";
            public static string esri_mapping_LabelingView => "esri_mapping_LabelingView";
            public static string esri_mapping_ImageSpaceItemsView => "esri_mapping_ImageSpaceItemsView";
            /// <summary>
            /// These two end in lower-case words rather than "View". Their values keep that casing
            /// exactly, so callers must match "bookmarks" and "locate" in lower case.
            /// </summary>
            public static string esri_mapping_bookmarks => "esri_mapping_bookmarks";
            public static string esri_mapping_locate => "esri_mapping_locate";
            /// <summary>
            /// Unprefixed keys such as FeatureLayer return plain text only. Reading one does not
            /// create or refer to any layer object. Every value from FeatureLayer through
            /// ParcelLayer ends in "Layer".
            /// </summary>
            public static string FeatureLayer => "FeatureLayer";
            public static string SubtypeGroupLayer => "SubtypeGroupLayer";
            public static string AnnotationLayer => "AnnotationLayer";
            public static string AnnotationSubLayer => "AnnotationSubLayer";
            public static string DimensionLayer => "DimensionLayer";
            public static string GroupLayer => "GroupLayer";
            public static string KMLLayer => "KMLLayer";
            public static string VectorTileLayer => "VectorTileLayer";
            public static string TiledServiceLayer => "TiledServiceLayer";
            public static string GlobeServiceLayer => "GlobeServiceLayer";
            public static string SceneServiceLayer => "SceneServiceLayer";
            public static string DynamicServiceLayer => "DynamicServiceLayer";
            /// <summary>
            /// Six keys in this run end in "SubLayer": AnnotationSubLayer, ServiceSubLayer,
            /// ServiceCompositeSubLayer, FeatureMosaicSubLayer, ImageMosaicSubLayer and
            /// WMSSubLayer. SubtypeGroupLayer does not, since its text ends in "GroupLayer".
            /// </summary>
            public static string ServiceSubLayer => "ServiceSubLayer";
            public static string ServiceCompositeSubLayer => "ServiceCompositeSubLayer";
            public static string ParcelFabricLayer => "ParcelFabricLayer";
            public static string TopologyLayer => "TopologyLayer";
            public static string NetworkDatasetLayer => "NetworkDatasetLayer";
            public static string NetworkAnalystLayer => "NetworkAnalystLayer";
            public static string MosaicLayer => "MosaicLayer";
            public static string FeatureMosaicSubLayer => "FeatureMosaicSubLayer";
            public static string ImageMosaicSubLayer => "ImageMosaicSubLayer";
            public static string RasterLayer => "RasterLayer";
            public static string ImageServiceLayer => "ImageServiceLayer";
            public static string UtilityNetworkLayer => "UtilityNetworkLayer";
            public static string DiagramLayer => "DiagramLayer";
            public static string WMSSubLayer => "WMSSubLayer";
            public static string ParcelLayer => "ParcelLayer";
            /// <summary>
            /// StandaloneTable and StandaloneVideo do not end in "Layer". An EndsWith("Layer") test
            /// would split them from the preceding run.
            /// </summary>
            public static string StandaloneTable => "StandaloneTable";
            public static string StandaloneVideo => "StandaloneVideo";
            /// <summary>
            /// An ordinal EndsWith("Container") matches StyleContainer, MapContainer and
            /// WorkflowConnectionContainer. It misses the two keys ending in lower-case "container"
            /// above, because the comparison is case-sensitive.
            /// </summary>
            public static string StyleContainer => "StyleContainer";
            /// <summary>
            /// This key uses a "_core_" segment among style keys. Its value still copies the
            /// identifier exactly, and nothing groups it with the style keys beyond its position.
            /// </summary>
            public static string esri_core_multiSelectRecognizer_styleItems => "esri_core_multiSelectRecognizer_styleItems";
            public static string esri_itemInfoType_StyleProjectItem => "esri_itemInfoType_StyleProjectItem";
            public static string esri_itemInfoType_StyleItemProjectItem => "esri_itemInfoType_StyleItemProjectItem";
            /// <summary>
            /// MapContainer carries no prefix, while the next key does. Code that keys on a prefix
            /// would need both forms to reach both strings.
            /// </summary>
            public static string MapContainer => "MapContainer";
            public static string esri_itemInfoType_MapProjectItem => "esri_itemInfoType_MapProjectItem";
            public static string esri_itemInfoType_MapMembertItem => "esri_itemInfoType_MapMembertItem";
            /// <summary>
            /// "FileStyleProjectItem" and "FileStylxProjectItem" differ by a single letter. Ordinal
            /// comparison treats them as unrelated keys, so picking the wrong property yields the
            /// other string without any error.
            /// </summary>
            public static string esri_itemInfoType_FileStyleProjectItem => "esri_itemInfoType_FileStyleProjectItem";
            public static string esri_itemInfoType_FileStylxProjectItem => "esri_itemInfoType_FileStylxProjectItem";
            public static string esri_itemInfoType_PortalStylxProjectItem => "esri_itemInfoType_PortalStylxProjectItem";
            /// <summary>
            /// This key joins "project", "GDB", "Item" and "Rename" with no separators. Any lookup
            /// must use this run-together spelling exactly.
            /// </summary>
            public static string esri_projectGDBItemRename => "esri_projectGDBItemRename";
            /// <summary>
            /// This key ends in "Button", while the sharing keys that follow end in "Btn". An
            /// EndsWith("Button") test matches this one and none of those five.
            /// </summary>
            public static string esri_mapping_showRasterProcessDockPaneButton => "esri_mapping_showRasterProcessDockPaneButton";
            /// <summary>
            /// Four of the five sharing keys end in "PaneBtn". SaveAsMapFileBtn ends only in "Btn",
            /// so a "PaneBtn" suffix test skips it.
            /// </summary>
            public static string esri_sharing_PackagingProjectPaneBtn => "esri_sharing_PackagingProjectPaneBtn";
            public static string esri_sharing_PackagingMapPaneBtn => "esri_sharing_PackagingMapPaneBtn";
            public static string esri_sharing_PackagingLayersPaneBtn => "esri_sharing_PackagingLayersPaneBtn";
            public static string esri_sharing_SharingAsWebMapPaneBtn => "esri_sharing_SharingAsWebMapPaneBtn";
            public static string esri_sharing_SaveAsMapFileBtn => "esri_sharing_SaveAsMapFileBtn";
            /// <summary>
            /// The workflow connection context menu key repeats "workflow" in two segments. The
            /// value keeps both occurrences, as in the identifier.
            /// </summary>
            public static string esri_workflow_workflowConnectionContextMenu => "esri_workflow_workflowConnectionContextMenu";
            /// <summary>
            /// Two tasks keys and one taskassistant key follow. "_tasks_" and "_taskassistant_" are
            /// distinct segments, so a "_tasks_" substring test does not match the taskassistant
            /// key.
            /// </summary>
            public static string esri_tasks_TaskContainer => "esri_tasks_TaskContainer";
            public static string esri_tasks_TaskProjectItem => "esri_tasks_TaskProjectItem";
            public static string esri_taskassistant_GpEmbedded => "esri_taskassistant_GpEmbedded";
            public static string esri_workflow_userProfileView => "esri_workflow_userProfileView";
            public static string esri_workflow_userGroupsView => "esri_workflow_userGroupsView";
            public static string WorkflowConnectionContainer => "WorkflowConnectionContainer";
            /// <summary>
            /// This is the last shown Component member. Adding a key means writing a new property
            /// whose literal matches its name, because nothing generates the value.
            /// </summary>
            public static string esri_itemInfoType_WorkflowProjectItem => "esri_itemInfoType_WorkflowProjectItem";
        }

        public static partial class Condition
        {
            /// <summary>
            /// Condition keys live in their own nested class. DAML.Condition and DAML.Component are
            /// separate scopes, so the same identifier could appear in each as two distinct
            /// members. Most Condition values end in "Condition", but not all of them.
            /// </summary>
            public static string esri_projectItem_EnterpriseGeodatabaseCondition => "esri_projectItem_EnterpriseGeodatabaseCondition";
            public static string esri_projectItem_EnterpriseGeodatabaseAndStandardLicenseCondition => "esri_projectItem_EnterpriseGeodatabaseAndStandardLicenseCondition";
            /// <summary>
            /// This value uses lower-case "projectitem" and ends in "can_delete" without
            /// "Condition". Ordinal comparison treats "projectitem" and "projectItem" as different
            /// text.
            /// </summary>
            public static string esri_core_projectitem_can_delete => "esri_core_projectitem_can_delete";
            /// <summary>
            /// Several keys here spell "geoDatabase" with an upper-case D, while a later key uses
            /// lower-case "geodatabase". A case-sensitive substring search for one spelling misses
            /// the other.
            /// </summary>
            public static string esri_projectItem_geoDatabaseConnectionCondition => "esri_projectItem_geoDatabaseConnectionCondition";
            public static string esri_projectItem_canAddGlobalIDCondition => "esri_projectItem_canAddGlobalIDCondition";
            public static string esri_projectItem_geoDatabaseMakeDefaultCondition => "esri_projectItem_geoDatabaseMakeDefaultCondition";
            public static string esri_projectItem_geoDatabaseCondition => "esri_projectItem_geoDatabaseCondition";
            /// <summary>
            /// These selected-item keys end in "SelectedCondition". EndsWith("SelectedCondition")
            /// also matches the DefaultFolder and DefaultGDB keys below, so a suffix test does not
            /// isolate this group.
            /// </summary>
            public static string esri_project_mapSelectedCondition => "esri_project_mapSelectedCondition";
            public static string esri_project_featureClassSelectedCondition => "esri_project_featureClassSelectedCondition";
            public static string esri_project_rasterSelectedCondition => "esri_project_rasterSelectedCondition";
            public static string esri_project_setButtonCondition => "esri_project_setButtonCondition";
            public static string esri_project_databaseConnectionCondition => "esri_project_databaseConnectionCondition";
            /// <summary>
            /// The DefaultGDB keys come as a "Selected" and "IsNotSelected" pair. They are separate
            /// literals, and nothing here derives one from the other or negates a result.
            /// </summary>
            public static string esri_projectItem_DefaultFolderSelectedCondition => "esri_projectItem_DefaultFolderSelectedCondition";
            public static string esri_projectItem_DefaultGDBSelectedCondition => "esri_projectItem_DefaultGDBSelectedCondition";
            public static string esri_projectItem_DefaultGDBIsNotSelectedCondition => "esri_projectItem_DefaultGDBIsNotSelectedCondition";
            /// <summary>
            /// The versioned, archive-enabled and editor-tracking keys also come in "Is"/"IsNot"
            /// pairs. Each half is an independent string, so adding one half does not create its
            /// partner.
            /// </summary>
            public static string esri_projectItem_SelectedItemIsVersionedCondition => "esri_projectItem_SelectedItemIsVersionedCondition";
            public static string esri_projectItem_SelectedItemIsNotVersionedCondition => "esri_projectItem_SelectedItemIsNotVersionedCondition";
            public static string esri_projectItem_SelectedItemIsNotVersionedOrArchivedCondition => "esri_projectItem_SelectedItemIsNotVersionedOrArchivedCondition";
            public static string esri_projectItem_SelectedItemIsArchiveEnabledCondition => "esri_projectItem_SelectedItemIsArchiveEnabledCondition";
            public static string esri_projectItem_SelectedItemIsNotArchiveEnabledCondition => "esri_projectItem_SelectedItemIsNotArchiveEnabledCondition";
            public static string esri_projectItem_SelectedItemIsEditorTrackingEnabledCondition => "esri_projectItem_SelectedItemIsEditorTrackingEnabledCondition";
            public static string esri_projectItem_SelectedItemIsNotEditorTrackingEnabledCondition => "esri_projectItem_SelectedItemIsNotEditorTrackingEnabledCondition";
            /// <summary>
            /// Here the "IsNot" key is declared before its "Is" partner. Order has no effect, since
            /// each property is independent.
            /// </summary>
            public static string esri_projectItem_SelectedItemIsNotCompressedCondition => "esri_projectItem_SelectedItemIsNotCompressedCondition";
            public static string esri_projectItem_SelectedItemIsCompressedCondition => "esri_projectItem_SelectedItemIsCompressedCondition";
            /// <summary>
            /// These two long names still return their full text unchanged. The second is 77
            /// characters, and neither is shortened.
            /// </summary>
            public static string esri_projectItem_IsLocalGDBorEnterpriseGDBWithStandardLicenseCondition => "esri_projectItem_IsLocalGDBorEnterpriseGDBWithStandardLicenseCondition";
            public static string esri_projectItem_IsLocalGDBorDBorEnterpriseGDBorDBWithStandardLicenseCondition => "esri_projectItem_IsLocalGDBorDBorEnterpriseGDBorDBWithStandardLicenseCondition";
            /// <summary>
            /// Both license keys begin with "_license_HasStandardLicense". Neither value is a
            /// prefix of the other, so StartsWith on either full value matches only itself.
            /// </summary>
            public static string esri_license_HasStandardLicenseCondition => "esri_license_HasStandardLicenseCondition";
            public static string esri_license_HasStandardLicenseAndNotNonGDBItemCondition => "esri_license_HasStandardLicenseAndNotNonGDBItemCondition";
            /// <summary>
            /// Four "canPaste" keys share "_project_canPaste" and differ only in their target
            /// segment. A StartsWith test on that shared part matches all four.
            /// </summary>
            public static string esri_project_canPasteToFeatureDatasetCondition => "esri_project_canPasteToFeatureDatasetCondition";
            public static string esri_project_canPasteToDatabaseCondition => "esri_project_canPasteToDatabaseCondition";
            public static string esri_project_canPasteFileGDBCondition => "esri_project_canPasteFileGDBCondition";
            public static string esri_project_canPasteToFolderCondition => "esri_project_canPasteToFolderCondition";
            /// <summary>
            /// Whatever its name suggests, this getter, like every other one here, only returns a
            /// non-empty string. No true or false outcome is computed in this code.
            /// </summary>
            public static string esri_geodatabase_dummyConditionWhichIsAlwaysFalse => "esri_geodatabase_dummyConditionWhichIsAlwaysFalse";
            /// <summary>
            /// The domains, versions and subtypes keys share "_projectItem_open" and differ in one
            /// segment each.
            /// </summary>
            public static string esri_projectItem_openDomainsCondition => "esri_projectItem_openDomainsCondition";
            public static string esri_projectItem_openVersionsCondition => "esri_projectItem_openVersionsCondition";
            public static string esri_projectItem_openSubtypesCondition => "esri_projectItem_openSubtypesCondition";
            public static string esri_projectItem_isNotRegisteredWithGDBCondition => "esri_projectItem_isNotRegisteredWithGDBCondition";
            public static string esri_favoriteItem_isAddedToNewProjectsCondition => "esri_favoriteItem_isAddedToNewProjectsCondition";
            public static string esri_projectItem_SelectedItemIsLasDatasetCondition => "esri_projectItem_SelectedItemIsLasDatasetCondition";
            /// <summary>
            /// Four mosaic dataset keys share "_mosaicDatasetHas" and differ only in the feature
            /// named after it. Each is its own literal.
            /// </summary>
            public static string esri_projectItem_mosaicDatasetHasColorBalancingCondition => "esri_projectItem_mosaicDatasetHasColorBalancingCondition";
            public static string esri_projectItem_mosaicDatasetHasSeamLineCondition => "esri_projectItem_mosaicDatasetHasSeamLineCondition";
            public static string esri_projectItem_mosaicDatasetHasStereoModelCondition => "esri_projectItem_mosaicDatasetHasStereoModelCondition";
            public static string esri_projectItem_mosaicDatasetHasLogCondition => "esri_projectItem_mosaicDatasetHasLogCondition";
            /// <summary>
            /// This value ends in "_Condition" with an underscore. EndsWith("Condition") still
            /// matches it, while EndsWith("_Condition") matches it and none of the camel-case keys
            /// around it.
            /// </summary>
            public static string esri_browsePlaces_Online_Condition => "esri_browsePlaces_Online_Condition";
            public static string esri_core_noPanesCondition => "esri_core_noPanesCondition";
            /// <summary>
            /// The two resources keys end in "Pane", not "Condition". "resourcesOnlyPane" and
            /// "resourcesPane" are different strings, not prefixes of each other.
            /// </summary>
            public static string esri_core_projectItem_resourcesOnlyPane => "esri_core_projectItem_resourcesOnlyPane";
            public static string esri_core_projectItem_resourcesPane => "esri_core_projectItem_resourcesPane";
            public static string esri_core_search_orgOnlyCondition => "esri_core_search_orgOnlyCondition";
            /// <summary>
            /// esri_core_noCustomize also has no "Condition" suffix, so a suffix-based scan for
            /// condition keys would skip it.
            /// </summary>
            public static string esri_core_noCustomize => "esri_core_noCustomize";
            public static string esri_core_previewActiveCondition => "esri_core_previewActiveCondition";
            public static string esri_core_previewShowBasemapCondition => "esri_core_previewShowBasemapCondition";
            public static string esri_dataReviewer_deleteRuleCondition => "esri_dataReviewer_deleteRuleCondition";
            public static string esri_dataReviewer_executeBatchJobCondition => "esri_dataReviewer_executeBatchJobCondition";
            /// <summary>
            /// This key spells "datareviewer" with a lower-case r. A case-sensitive StartsWith on
            /// the "dataReviewer_" form used by its neighbours misses it.
            /// </summary>
            public static string esri_datareviewer_reviewerWorkspaceCondition => "esri_datareviewer_reviewerWorkspaceCondition";
            public static string esri_dataReviewer_HasSelectedItemsCondition => "esri_dataReviewer_HasSelectedItemsCondition";
            public static string esri_dataReviewer_SelectedOnlyFeatureItemsCondition => "esri_dataReviewer_SelectedOnlyFeatureItemsCondition";
            public static string esri_dataReviewer_FeatureLayersOrTableSelectedCondition => "esri_dataReviewer_FeatureLayersOrTableSelectedCondition";
            public static string esri_dataReviewer_MapOrTableViewCondition => "esri_dataReviewer_MapOrTableViewCondition";
            public static string esri_dataReviewer_RelevantLayersCondition => "esri_dataReviewer_RelevantLayersCondition";
            public static string esri_dataReviewer_ManageQualityCondition => "esri_dataReviewer_ManageQualityCondition";
            public static string esri_dataReviewer_SymbolizationCondition => "esri_dataReviewer_SymbolizationCondition";
            public static string esri_dataReviewer_RemoveSessionCondition => "esri_dataReviewer_RemoveSessionCondition";
            public static string esri_dataReviewer_FlagMissingFeaturesCondition => "esri_dataReviewer_FlagMissingFeaturesCondition";
            /// <summary>
            /// The editing keys share an "_editing_" segment. ElevationPickerEnabledCondition below
            /// sits among them without that prefix.
            /// </summary>
            public static string esri_editing_disabledCondition => "esri_editing_disabledCondition";
            public static string esri_editing_EditingEnabledCondition => "esri_editing_EditingEnabledCondition";
            public static string esri_editing_EditingCondition => "esri_editing_EditingCondition";
            public static string esri_editing_EditingMapCondition => "esri_editing_EditingMapCondition";
            public static string esri_editing_DelSelFeaturesShortcutCondition => "esri_editing_DelSelFeaturesShortcutCondition";
            public static string esri_editing_TopologyCondition => "esri_editing_TopologyCondition";
            public static string esri_editing_TopologyGDBCondition => "esri_editing_TopologyGDBCondition";
            public static string esri_editing_TopologyMapCondition => "esri_editing_TopologyMapCondition";
            public static string esri_editing_ShowTopologyComboCondition => "esri_editing_ShowTopologyComboCondition";
            /// <summary>
            /// The segments "2DMapCondition" and "3DMapCondition" begin with digits. That is
            /// allowed because each identifier as a whole starts with a letter.
            /// </summary>
            public static string esri_editing_2DMapCondition => "esri_editing_2DMapCondition";
            public static string esri_editing_3DMapCondition => "esri_editing_3DMapCondition";
            /// <summary>
            /// esri_editing_ShowEditFeatures ends in neither "Condition" nor "_condition". Its
            /// value is just the identifier text.
            /// </summary>
            public static string esri_editing_ShowEditFeatures => "esri_editing_ShowEditFeatures";
            public static string esri_editing_HasEditsCondition => "esri_editing_HasEditsCondition";
            /// <summary>
            /// This key has no prefix at all. A filter on the "_editing_" prefix over this class
            /// would not pick it up, even though it is declared among the editing keys.
            /// </summary>
            public static string ElevationPickerEnabledCondition => "ElevationPickerEnabledCondition";
            public static string esri_editing_SurfacePickerEnabledCondition => "esri_editing_SurfacePickerEnabledCondition";
            public static string esri_editing_ConstantZEnabledCondition => "esri_editing_ConstantZEnabledCondition";
            public static string esri_editing_SurfaceZEnabledCondition => "esri_editing_SurfaceZEnabledCondition";
            /// <summary>
            /// Five values from here to the end of the class end in lower-case "_condition". An
            /// ordinal EndsWith("Condition") misses all five, because 'c' and 'C' differ.
            /// </summary>
            public static string esri_editing_PointTemplate_condition => "esri_editing_PointTemplate_condition";
            public static string esri_editing_LineSketch_condition => "esri_editing_LineSketch_condition";
            public static string esri_editing_traceConstructor_condition => "esri_editing_traceConstructor_condition";
            /// <summary>
            /// The two reconcile keys share the text up to "ForReconcile". The second then inserts
            /// "AndNotFeatureService" before "_condition", so neither value is a prefix of the
            /// other.
            /// </summary>
            public static string esri_mapping_TOCSelectionValidForReconcile_condition => "esri_mapping_TOCSelectionValidForReconcile_condition";
            public static string esri_mapping_TOCSelectionValidForReconcileAndNotFeatureService_condition => "esri_mapping_TOCSelectionValidForReconcileAndNotFeatureService_condition";
        }
    }
}
