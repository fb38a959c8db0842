/*
 * Exposes button identifier strings as static read-only properties on the nested static class
 * DAML.Button, grouped by the esri_layouts_, esri_reports_, esri_mapping_ and
 * esri_projectItem/onlineItem name prefixes. Each property is a parameterless getter that holds no
 * state and returns a string literal identical to its own name. Reading any of them has no side
 * effects, so there is no required call order and no shared state. A caller reads the property
 * instead of typing the literal, so a misspelled member name is a compile error rather than a
 * string with different text.
 */
namespace ArcGIS.Desktop.Framework
{
    public static partial class DAML
    {
        public static partial class Button
        {
            /// <summary>
            /// These are properties, not const fields, so they cannot appear in attribute
            /// arguments, switch case labels or optional parameter defaults. Where a constant is
            /// needed, nameof(DAML.Button.esri_layouts_newScaleBarButton) gives the same text
            /// "esri_layouts_newScaleBarButton", because the value equals the name.
            /// </summary>
            public static string esri_layouts_newScaleBarButton { get { return "esri_layouts_newScaleBarButton"; } }
            /// <summary>
            /// The layouts entries from here through the default text style come in pairs: a style
            /// button and its default-style counterpart, for example
            /// esri_layouts_scaleBarStyleButton and esri_layouts_defaultScaleBarStyleButton. The
            /// two strings of a pair differ, so they are not interchangeable.
            /// </summary>
            public static string esri_layouts_scaleBarStyleButton { get { return "esri_layouts_scaleBarStyleButton"; } }
            public static string esri_layouts_defaultScaleBarStyleButton { get { return "esri_layouts_defaultScaleBarStyleButton"; } }
            /// <summary>
            /// Map grid pair: the plain and default identifiers differ only by the inserted
            /// "default" and the capital on the next word, and either string must keep that casing
            /// exactly.
            /// </summary>
            public static string esri_layouts_mapGridStyleButton { get { return "esri_layouts_mapGridStyleButton"; } }
            public static string esri_layouts_defaultMapGridStyleButton { get { return "esri_layouts_defaultMapGridStyleButton"; } }
            /// <summary>
            /// Four identifiers share the esri_layouts_reshapeMapFrameSource_ prefix and differ
            /// only in the suffix after the underscore: Empty, New, Project and Properties.
            /// </summary>
            public static string esri_layouts_reshapeMapFrameSource_Empty { get { return "esri_layouts_reshapeMapFrameSource_Empty"; } }
            public static string esri_layouts_reshapeMapFrameSource_New { get { return "esri_layouts_reshapeMapFrameSource_New"; } }
            public static string esri_layouts_reshapeMapFrameSource_Project { get { return "esri_layouts_reshapeMapFrameSource_Project"; } }
            public static string esri_layouts_reshapeMapFrameSource_Properties { get { return "esri_layouts_reshapeMapFrameSource_Properties"; } }
            /// <summary>
            /// The meter reference group follows the same triple as scale bars: a "new" identifier,
            /// a style identifier and a default-style identifier.
            /// </summary>
            public static string esri_layouts_newMeterReferenceButton { get { return "esri_layouts_newMeterReferenceButton"; } }
            public static string esri_layouts_meterReferenceStyleButton { get { return "esri_layouts_meterReferenceStyleButton"; } }
            public static string esri_layouts_defaultMeterReferenceStyleButton { get { return "esri_layouts_defaultMeterReferenceStyleButton"; } }
            /// <summary>
            /// The polygon, line, point and text entries each pair a style identifier with a
            /// default-style identifier, in that order.
            /// </summary>
            public static string esri_layouts_polygonStyleButton { get { return "esri_layouts_polygonStyleButton"; } }
            public static string esri_layouts_defaultPolygonStyleButton { get { return "esri_layouts_defaultPolygonStyleButton"; } }
            public static string esri_layouts_lineStyleButton { get { return "esri_layouts_lineStyleButton"; } }
            public static string esri_layouts_defaultLineStyleButton { get { return "esri_layouts_defaultLineStyleButton"; } }
            public static string esri_layouts_pointStyleButton { get { return "esri_layouts_pointStyleButton"; } }
            public static string esri_layouts_defaultPointStyleButton { get { return "esri_layouts_defaultPointStyleButton"; } }
            public static string esri_layouts_textStyleButton { get { return "esri_layouts_textStyleButton"; } }
            public static string esri_layouts_defaultTextStyleButton { get { return "esri_layouts_defaultTextStyleButton"; } }
            /// <summary>
            /// Background, border and shadow have only a style identifier each, with no
            /// default-style counterpart among these properties.
            /// </summary>
            public static string esri_layouts_backgroundStyleButton { get { return "esri_layouts_backgroundStyleButton"; } }
            public static string esri_layouts_borderStyleButton { get { return "esri_layouts_borderStyleButton"; } }
            public static string esri_layouts_shadowStyleButton { get { return "esri_layouts_shadowStyleButton"; } }
            /// <summary>
            /// The three "Null" identifiers and the three "Selector" identifiers that follow match
            /// by prefix: plain color, outline color and text color. A caller wanting the outline
            /// variant must use the property with "outline" in its name, as the strings differ.
            /// </summary>
            public static string esri_layouts_colorNullButton { get { return "esri_layouts_colorNullButton"; } }
            public static string esri_layouts_outlineColorNullButton { get { return "esri_layouts_outlineColorNullButton"; } }
            public static string esri_layouts_textColorNullButton { get { return "esri_layouts_textColorNullButton"; } }
            public static string esri_layouts_colorSelectorButton { get { return "esri_layouts_colorSelectorButton"; } }
            public static string esri_layouts_outlineColorSelectorButton { get { return "esri_layouts_outlineColorSelectorButton"; } }
            public static string esri_layouts_textColorSelectorButton { get { return "esri_layouts_textColorSelectorButton"; } }
            /// <summary>
            /// The increase and decrease text size identifiers here carry the esri_layouts_ prefix.
            /// Similar identifiers at esri_mapping_labelTextSymbolIncreaseSizeButton and its
            /// decrease partner are separate strings and do not compare equal to these.
            /// </summary>
            public static string esri_layouts_textSymbolIncreaseSizeButton { get { return "esri_layouts_textSymbolIncreaseSizeButton"; } }
            public static string esri_layouts_textSymbolDecreaseSizeButton { get { return "esri_layouts_textSymbolDecreaseSizeButton"; } }
            /// <summary>
            /// esri_layouts_showElementDockPaneButtonForView and the next property differ only by
            /// the trailing "ForView", so code comparing an incoming identifier must check for both
            /// if it wants to match either.
            /// </summary>
            public static string esri_layouts_showElementDockPaneButtonForView { get { return "esri_layouts_showElementDockPaneButtonForView"; } }
            public static string esri_layouts_showElementDockPaneButton { get { return "esri_layouts_showElementDockPaneButton"; } }
            /// <summary>
            /// The show-dock-pane identifiers from here through the topo north arrow all share the
            /// esri_layouts_show prefix and the DockPaneButton suffix. Only the middle word
            /// differs, so a prefix or suffix test alone cannot tell them apart.
            /// </summary>
            public static string esri_layouts_showPolygonSymbolDockPaneButton { get { return "esri_layouts_showPolygonSymbolDockPaneButton"; } }
            public static string esri_layouts_showLineSymbolDockPaneButton { get { return "esri_layouts_showLineSymbolDockPaneButton"; } }
            public static string esri_layouts_showPointSymbolDockPaneButton { get { return "esri_layouts_showPointSymbolDockPaneButton"; } }
            public static string esri_layouts_showBackgroundStyleDockPaneButton { get { return "esri_layouts_showBackgroundStyleDockPaneButton"; } }
            public static string esri_layouts_showBorderStyleDockPaneButton { get { return "esri_layouts_showBorderStyleDockPaneButton"; } }
            public static string esri_layouts_showShadowStyleDockPaneButton { get { return "esri_layouts_showShadowStyleDockPaneButton"; } }
            /// <summary>
            /// The north arrow entry and the topo north arrow entry further down are distinct
            /// strings; "Topo" sits before "NorthArrow" in the second one.
            /// </summary>
            public static string esri_layouts_showNorthArrowStyleDockPaneButton { get { return "esri_layouts_showNorthArrowStyleDockPaneButton"; } }
            public static string esri_layouts_showMeterReferenceStyleDockPaneButton { get { return "esri_layouts_showMeterReferenceStyleDockPaneButton"; } }
            public static string esri_layouts_showScaleBarStyleDockPaneButton { get { return "esri_layouts_showScaleBarStyleDockPaneButton"; } }
            public static string esri_layouts_showTextSymbolDockPaneButton { get { return "esri_layouts_showTextSymbolDockPaneButton"; } }
            public static string esri_layouts_showTopoNorthArrowStyleDockPaneButton { get { return "esri_layouts_showTopoNorthArrowStyleDockPaneButton"; } }
            /// <summary>
            /// The projectContainer_ identifiers come before the projectItem_ ones in both the
            /// layouts and reports groups. The container identifiers name creation or import, while
            /// the item identifiers name open, remove, export or properties.
            /// </summary>
            public static string esri_layouts_projectContainer_NewLayout { get { return "esri_layouts_projectContainer_NewLayout"; } }
            public static string esri_layouts_projectContainer_ImportPAGX { get { return "esri_layouts_projectContainer_ImportPAGX"; } }
            public static string esri_layouts_projectItem_OpenLayoutView { get { return "esri_layouts_projectItem_OpenLayoutView"; } }
            public static string esri_layouts_projectItem_RemoveLayout { get { return "esri_layouts_projectItem_RemoveLayout"; } }
            public static string esri_layouts_projectItem_ExportLayout { get { return "esri_layouts_projectItem_ExportLayout"; } }
            public static string esri_layouts_projectItem_LayoutProperties { get { return "esri_layouts_projectItem_LayoutProperties"; } }
            /// <summary>
            /// The reports group starts here and runs through esri_reports_removeGroupButton; every
            /// string in it begins with esri_reports_.
            /// </summary>
            public static string esri_reports_projectContainer_NewReport { get { return "esri_reports_projectContainer_NewReport"; } }
            public static string esri_reports_newLayerReport { get { return "esri_reports_newLayerReport"; } }
            public static string esri_reports_newStandaloneTableReport { get { return "esri_reports_newStandaloneTableReport"; } }
            public static string esri_reports_importReportFile { get { return "esri_reports_importReportFile"; } }
            public static string esri_reports_projectItem_OpenReportView { get { return "esri_reports_projectItem_OpenReportView"; } }
            public static string esri_reports_projectItem_RemoveReport { get { return "esri_reports_projectItem_RemoveReport"; } }
            public static string esri_reports_projectItem_ReportProperties { get { return "esri_reports_projectItem_ReportProperties"; } }
            /// <summary>
            /// Watermarks and fields each have one "open" identifier.
            /// </summary>
            public static string esri_reports_openWatermarksButton { get { return "esri_reports_openWatermarksButton"; } }
            public static string esri_reports_openFieldsButton { get { return "esri_reports_openFieldsButton"; } }
            /// <summary>
            /// Six statistic identifiers follow, one each for Avg, Count, Max, Min, StdDev and Sum.
            /// They share the esri_reports_add prefix and the StatisticButton suffix, so a caller
            /// that derives one would combine the prefix, the statistic word and the suffix. For
            /// example, "esri_reports_add" + "Sum" + "StatisticButton" gives the same text as
            /// esri_reports_addSumStatisticButton.
            /// </summary>
            public static string esri_reports_addAvgStatisticButton { get { return "esri_reports_addAvgStatisticButton"; } }
            public static string esri_reports_addCountStatisticButton { get { return "esri_reports_addCountStatisticButton"; } }
            public static string esri_reports_addMaxStatisticButton { get { return "esri_reports_addMaxStatisticButton"; } }
            public static string esri_reports_addMinStatisticButton { get { return "esri_reports_addMinStatisticButton"; } }
            public static string esri_reports_addStdDevStatisticButton { get { return "esri_reports_addStdDevStatisticButton"; } }
            public static string esri_reports_addSumStatisticButton { get { return "esri_reports_addSumStatisticButton"; } }
            /// <summary>
            /// Add and remove group identifiers form a pair.
            /// </summary>
            public static string esri_reports_addGroupButton { get { return "esri_reports_addGroupButton"; } }
            public static string esri_reports_removeGroupButton { get { return "esri_reports_removeGroupButton"; } }
            /// <summary>
            /// The esri_mapping_ group starts here and continues to the end of the class, apart
            /// from the esri_projectItem and esri_onlineItem entries near the label identifiers.
            /// </summary>
            public static string esri_mapping_addCoreStyleButton { get { return "esri_mapping_addCoreStyleButton"; } }
            public static string esri_mapping_addCustomStyleButton { get { return "esri_mapping_addCustomStyleButton"; } }
            public static string esri_mapping_newStyleButton { get { return "esri_mapping_newStyleButton"; } }
            public static string esri_mapping_newMobileStyleButton { get { return "esri_mapping_newMobileStyleButton"; } }
            public static string esri_mapping_importStyleButton { get { return "esri_mapping_importStyleButton"; } }
            /// <summary>
            /// esri_mapping_importFileStyleButton and esri_mapping_importFileStylxButton differ by
            /// a single letter, "e" against "x", so they are easy to swap by hand. Reading the
            /// property rather than retyping the literal keeps them apart.
            /// </summary>
            public static string esri_mapping_importFileStyleButton { get { return "esri_mapping_importFileStyleButton"; } }
            public static string esri_mapping_importFileStylxButton { get { return "esri_mapping_importFileStylxButton"; } }
            public static string esri_mapping_importPortalStylxButton { get { return "esri_mapping_importPortalStylxButton"; } }
            public static string esri_mapping_saveToStyleButton { get { return "esri_mapping_saveToStyleButton"; } }
            /// <summary>
            /// Copy, delete, paste and cut style item identifiers are listed in that order, which
            /// is not alphabetical. Nothing here depends on the order of declaration.
            /// </summary>
            public static string esri_mapping_addToFavoritesButton { get { return "esri_mapping_addToFavoritesButton"; } }
            public static string esri_mapping_copyStyleItemButton { get { return "esri_mapping_copyStyleItemButton"; } }
            public static string esri_mapping_deleteStyleItemButton { get { return "esri_mapping_deleteStyleItemButton"; } }
            public static string esri_mapping_pasteStyleItemButton { get { return "esri_mapping_pasteStyleItemButton"; } }
            public static string esri_mapping_cutStyleItemButton { get { return "esri_mapping_cutStyleItemButton"; } }
            /// <summary>
            /// Four identifiers in this block start their verb with a capital letter:
            /// StyleUnreference, ManageStyle, SyncStyle and UpgradeStyle. String == in C# is
            /// ordinal and case-sensitive, so "esri_mapping_styleUnreferenceButton" does not equal
            /// the value returned here.
            /// </summary>
            public static string esri_mapping_StyleUnreferenceButton { get { return "esri_mapping_StyleUnreferenceButton"; } }
            public static string esri_mapping_ManageStyleButton { get { return "esri_mapping_ManageStyleButton"; } }
            public static string esri_mapping_SyncStyleButton { get { return "esri_mapping_SyncStyleButton"; } }
            public static string esri_mapping_UpgradeStyleButton { get { return "esri_mapping_UpgradeStyleButton"; } }
            /// <summary>
            /// The "new" identifiers from here through the Maplex label placement drop the Button
            /// suffix that most other members carry. A lookup that appends "Button" to one of these
            /// names would produce a different string.
            /// </summary>
            public static string esri_mapping_newStyleItemInCurrentClass { get { return "esri_mapping_newStyleItemInCurrentClass"; } }
            public static string esri_mapping_newPointSymbol { get { return "esri_mapping_newPointSymbol"; } }
            public static string esri_mapping_newLineSymbol { get { return "esri_mapping_newLineSymbol"; } }
            public static string esri_mapping_newPolygonSymbol { get { return "esri_mapping_newPolygonSymbol"; } }
            public static string esri_mapping_newMeshSymbol { get { return "esri_mapping_newMeshSymbol"; } }
            public static string esri_mapping_newTextSymbol { get { return "esri_mapping_newTextSymbol"; } }
            public static string esri_mapping_newColor { get { return "esri_mapping_newColor"; } }
            public static string esri_mapping_newColorScheme { get { return "esri_mapping_newColorScheme"; } }
            public static string esri_mapping_newStandardLabelPlacement { get { return "esri_mapping_newStandardLabelPlacement"; } }
            public static string esri_mapping_newMaplexLabelPlacement { get { return "esri_mapping_newMaplexLabelPlacement"; } }
            /// <summary>
            /// Two view-mode identifiers (Icon, List) are followed by three sort identifiers (ID,
            /// Category, Name).
            /// </summary>
            public static string esri_mapping_styleViewIcon { get { return "esri_mapping_styleViewIcon"; } }
            public static string esri_mapping_styleViewList { get { return "esri_mapping_styleViewList"; } }
            public static string esri_mapping_styleSortByID { get { return "esri_mapping_styleSortByID"; } }
            public static string esri_mapping_styleSortByCategory { get { return "esri_mapping_styleSortByCategory"; } }
            public static string esri_mapping_styleSortByName { get { return "esri_mapping_styleSortByName"; } }
            /// <summary>
            /// The TOC identifiers share the esri_mapping_show prefix and the TOC suffix. Seven
            /// variants are declared, from DrawingOrder through ImageSpaceItems.
            /// </summary>
            public static string esri_mapping_showDrawingOrderTOC { get { return "esri_mapping_showDrawingOrderTOC"; } }
            public static string esri_mapping_showDataSourceTOC { get { return "esri_mapping_showDataSourceTOC"; } }
            public static string esri_mapping_showSelectionTOC { get { return "esri_mapping_showSelectionTOC"; } }
            public static string esri_mapping_showSnappingTOC { get { return "esri_mapping_showSnappingTOC"; } }
            public static string esri_mapping_showLabelingTOC { get { return "esri_mapping_showLabelingTOC"; } }
            public static string esri_mapping_showOrthoMappingTOC { get { return "esri_mapping_showOrthoMappingTOC"; } }
            public static string esri_mapping_showImageSpaceItemsTOC { get { return "esri_mapping_showImageSpaceItemsTOC"; } }
            /// <summary>
            /// Paste into map, paste into group and copy selected layers are separate identifiers;
            /// the two paste strings differ only in "Map" against "Group".
            /// </summary>
            public static string esri_mapping_pasteLayersIntoMapButton { get { return "esri_mapping_pasteLayersIntoMapButton"; } }
            public static string esri_mapping_pasteLayersIntoGroupButton { get { return "esri_mapping_pasteLayersIntoGroupButton"; } }
            public static string esri_mapping_copySelectedLayersButton { get { return "esri_mapping_copySelectedLayersButton"; } }
            public static string esri_mapping_projectSettingsButton { get { return "esri_mapping_projectSettingsButton"; } }
            public static string esri_mapping_showProjectDockPane { get { return "esri_mapping_showProjectDockPane"; } }
            /// <summary>
            /// esri_mapping_importMapLocalButton and esri_mapping_importMapButton differ only by
            /// "Local", and a test such as StartsWith("esri_mapping_importMap") would match both.
            /// </summary>
            public static string esri_mapping_importMapLocalButton { get { return "esri_mapping_importMapLocalButton"; } }
            public static string esri_mapping_importMapButton { get { return "esri_mapping_importMapButton"; } }
            /// <summary>
            /// The four "new" identifiers cover map, scene, stereo map and basemap, each ending in
            /// Button.
            /// </summary>
            public static string esri_mapping_newMapButton { get { return "esri_mapping_newMapButton"; } }
            public static string esri_mapping_newSceneButton { get { return "esri_mapping_newSceneButton"; } }
            public static string esri_mapping_newStereoMapButton { get { return "esri_mapping_newStereoMapButton"; } }
            public static string esri_mapping_newBasemapButton { get { return "esri_mapping_newBasemapButton"; } }
            /// <summary>
            /// The add-data identifiers from here through query layer all begin with
            /// esri_mapping_add and end with DataButton, except addFromFileButton,
            /// openWebMapFromFileButton and GISServerButton, which do not carry the DataButton
            /// suffix.
            /// </summary>
            public static string esri_mapping_addFromFileButton { get { return "esri_mapping_addFromFileButton"; } }
            public static string esri_mapping_openWebMapFromFileButton { get { return "esri_mapping_openWebMapFromFileButton"; } }
            public static string esri_mapping_GISServerButton { get { return "esri_mapping_GISServerButton"; } }
            public static string esri_mapping_addDataButton { get { return "esri_mapping_addDataButton"; } }
            public static string esri_mapping_addGeoDatabaseDataButton { get { return "esri_mapping_addGeoDatabaseDataButton"; } }
            public static string esri_mapping_addFileDataButton { get { return "esri_mapping_addFileDataButton"; } }
            public static string esri_mapping_addServiceDataButton { get { return "esri_mapping_addServiceDataButton"; } }
            public static string esri_mapping_addCoverageDataButton { get { return "esri_mapping_addCoverageDataButton"; } }
            public static string esri_mapping_addXYDataButton { get { return "esri_mapping_addXYDataButton"; } }
            public static string esri_mapping_addQueryLayerDataButton { get { return "esri_mapping_addQueryLayerDataButton"; } }
            /// <summary>
            /// The mapContextMenu view identifiers name six targets: containment, network diagram,
            /// 2D map, 3D globe, 3D scene and stereo map. Each is its own string with the
            /// ViewButton suffix.
            /// </summary>
            public static string esri_mapping_mapContextMenuContainmentViewButton { get { return "esri_mapping_mapContextMenuContainmentViewButton"; } }
            public static string esri_mapping_mapContextMenuNetworkDiagramViewButton { get { return "esri_mapping_mapContextMenuNetworkDiagramViewButton"; } }
            public static string esri_mapping_mapContextMenuMap2DViewButton { get { return "esri_mapping_mapContextMenuMap2DViewButton"; } }
            public static string esri_mapping_mapContextMenuGlobe3DViewButton { get { return "esri_mapping_mapContextMenuGlobe3DViewButton"; } }
            public static string esri_mapping_mapContextMenuScene3DViewButton { get { return "esri_mapping_mapContextMenuScene3DViewButton"; } }
            public static string esri_mapping_mapContextMenuStereoMapViewButton { get { return "esri_mapping_mapContextMenuStereoMapViewButton"; } }
            /// <summary>
            /// The conversion identifiers come in pairs by source and target. The stereo map ones
            /// spell out both ends, for example ConvertStereoMapTo3DScene, so they do not equal the
            /// shorter ConvertTo3D string.
            /// </summary>
            public static string esri_mapping_mapContextMenuConvertTo3DButton { get { return "esri_mapping_mapContextMenuConvertTo3DButton"; } }
            public static string esri_mapping_mapContextMenuConvertTo2DButton { get { return "esri_mapping_mapContextMenuConvertTo2DButton"; } }
            public static string esri_mapping_mapContextMenuConvertStereoMapTo3DSceneButton { get { return "esri_mapping_mapContextMenuConvertStereoMapTo3DSceneButton"; } }
            public static string esri_mapping_mapContextMenuConvertStereoMapTo2DMapButton { get { return "esri_mapping_mapContextMenuConvertStereoMapTo2DMapButton"; } }
            /// <summary>
            /// esri_mapping_mapContextMenu_ExportMap uses an underscore before its last word,
            /// unlike the neighbouring mapContextMenu entries, and has no Button suffix.
            /// </summary>
            public static string esri_mapping_mapContextMenu_ExportMap { get { return "esri_mapping_mapContextMenu_ExportMap"; } }
            public static string esri_mapping_mapContextMenuConvertToMapButton { get { return "esri_mapping_mapContextMenuConvertToMapButton"; } }
            public static string esri_mapping_mapContextMenuConvertToBasemapButton { get { return "esri_mapping_mapContextMenuConvertToBasemapButton"; } }
            public static string esri_mapping_mapContextMenuRemoveButton { get { return "esri_mapping_mapContextMenuRemoveButton"; } }
            public static string esri_mapping_mapPropertiesButton { get { return "esri_mapping_mapPropertiesButton"; } }
            /// <summary>
            /// Set and clear reference scale form a pair whose names begin with a capital S and C
            /// after the prefix.
            /// </summary>
            public static string esri_mapping_SetMapReferenceScale { get { return "esri_mapping_SetMapReferenceScale"; } }
            public static string esri_mapping_ClearMapReferenceScale { get { return "esri_mapping_ClearMapReferenceScale"; } }
            /// <summary>
            /// esri_mapping_createThumbnail here and esri_mapping_createThumbnailButton at the end
            /// of the class are two different strings, so swapping one for the other changes the
            /// identifier a caller passes on.
            /// </summary>
            public static string esri_mapping_createThumbnail { get { return "esri_mapping_createThumbnail"; } }
            public static string esri_mapping_importThumbnail { get { return "esri_mapping_importThumbnail"; } }
            /// <summary>
            /// These three view identifiers lack the mapContextMenu part that the similar entries
            /// above carry, so esri_mapping_map2DViewButton does not equal
            /// esri_mapping_mapContextMenuMap2DViewButton.
            /// </summary>
            public static string esri_mapping_map2DViewButton { get { return "esri_mapping_map2DViewButton"; } }
            public static string esri_mapping_globe3DViewButton { get { return "esri_mapping_globe3DViewButton"; } }
            public static string esri_mapping_scene3DViewButton { get { return "esri_mapping_scene3DViewButton"; } }
            public static string esri_mapping_mapConvertButton { get { return "esri_mapping_mapConvertButton"; } }
            public static string esri_mapping_basemapConvertButton { get { return "esri_mapping_basemapConvertButton"; } }
            public static string esri_mapping_navigationControl { get { return "esri_mapping_navigationControl"; } }
            public static string esri_mapping_copyCoordinates { get { return "esri_mapping_copyCoordinates"; } }
            /// <summary>
            /// The sync identifiers cover center and scale, center only, no center, and time.
            /// </summary>
            public static string esri_mapping_syncCenterAndScaleButton { get { return "esri_mapping_syncCenterAndScaleButton"; } }
            public static string esri_mapping_syncCenterButton { get { return "esri_mapping_syncCenterButton"; } }
            public static string esri_mapping_syncNoCenterButton { get { return "esri_mapping_syncNoCenterButton"; } }
            public static string esri_mapping_syncTimeButton { get { return "esri_mapping_syncTimeButton"; } }
            public static string esri_mapping_exploreContext { get { return "esri_mapping_exploreContext"; } }
            /// <summary>
            /// The fixed zoom out identifier is declared before fixed zoom in. Full extent,
            /// go-to-XY, previous and next extent follow.
            /// </summary>
            public static string esri_mapping_fixedZoomOutButton { get { return "esri_mapping_fixedZoomOutButton"; } }
            public static string esri_mapping_fixedZoomInButton { get { return "esri_mapping_fixedZoomInButton"; } }
            public static string esri_mapping_zoomFullButton { get { return "esri_mapping_zoomFullButton"; } }
            public static string esri_mapping_gotoXY { get { return "esri_mapping_gotoXY"; } }
            public static string esri_mapping_prevExtentButton { get { return "esri_mapping_prevExtentButton"; } }
            public static string esri_mapping_nextExtentButton { get { return "esri_mapping_nextExtentButton"; } }
            public static string esri_mapping_navigationOptionsButton { get { return "esri_mapping_navigationOptionsButton"; } }
            public static string esri_mapping_zoomToSelectionButton { get { return "esri_mapping_zoomToSelectionButton"; } }
            public static string esri_mapping_panToSelectionButton { get { return "esri_mapping_panToSelectionButton"; } }
            /// <summary>
            /// The label identifiers through esri_mapping_labelConvertLabelsToAnnoMenuButton share
            /// the esri_mapping_label prefix, except placementPropertiesButton and the two
            /// textSymbol entries.
            /// </summary>
            public static string esri_mapping_labelPauseButton { get { return "esri_mapping_labelPauseButton"; } }
            public static string esri_mapping_labelViewUnplacedButton { get { return "esri_mapping_labelViewUnplacedButton"; } }
            public static string esri_mapping_labelPriorityRankingButton { get { return "esri_mapping_labelPriorityRankingButton"; } }
            public static string esri_mapping_labelWeightRankingButton { get { return "esri_mapping_labelWeightRankingButton"; } }
            public static string esri_mapping_placementPropertiesButton { get { return "esri_mapping_placementPropertiesButton"; } }
            public static string esri_mapping_textSymbolMoreButton { get { return "esri_mapping_textSymbolMoreButton"; } }
            public static string esri_mapping_textSymbolButton { get { return "esri_mapping_textSymbolButton"; } }
            public static string esri_mapping_labelAbbreviationDictionariesButton { get { return "esri_mapping_labelAbbreviationDictionariesButton"; } }
            public static string esri_mapping_labelKeyNumberingButton { get { return "esri_mapping_labelKeyNumberingButton"; } }
            public static string esri_mapping_labelEngineButton { get { return "esri_mapping_labelEngineButton"; } }
            public static string esri_mapping_labelEngineQualityButton { get { return "esri_mapping_labelEngineQualityButton"; } }
            /// <summary>
            /// The Ribbon and Menu variants of the convert-labels identifier are distinct strings
            /// that differ only in the word before "Button".
            /// </summary>
            public static string esri_mapping_labelConvertLabelsToAnnoRibbonButton { get { return "esri_mapping_labelConvertLabelsToAnnoRibbonButton"; } }
            public static string esri_mapping_labelConvertLabelsToAnnoMenuButton { get { return "esri_mapping_labelConvertLabelsToAnnoMenuButton"; } }
            /// <summary>
            /// These six identifiers drop the mapping_ segment and start directly with
            /// esri_projectItem or esri_onlineItem. They sit inside the mapping block by
            /// declaration order only, and a prefix test for "esri_mapping_" will not match them.
            /// </summary>
            public static string esri_projectItemAddToNewMapButton { get { return "esri_projectItemAddToNewMapButton"; } }
            public static string esri_projectItemAddToActiveMapButton { get { return "esri_projectItemAddToActiveMapButton"; } }
            public static string esri_projectItemAddToNewSceneButton { get { return "esri_projectItemAddToNewSceneButton"; } }
            public static string esri_onlineItemAddToActiveMapButton { get { return "esri_onlineItemAddToActiveMapButton"; } }
            public static string esri_projectItemAddToNewDiagramMapButton { get { return "esri_projectItemAddToNewDiagramMapButton"; } }
            public static string esri_projectItemAddAsGroundElevation { get { return "esri_projectItemAddAsGroundElevation"; } }
            /// <summary>
            /// The label class identifiers all begin with esri_mapping_labelClass. The Paste family
            /// through PasteVisibilityRange differs only after "Paste", so each one must be matched
            /// in full.
            /// </summary>
            public static string esri_mapping_labelFeatureLayerEnableButton { get { return "esri_mapping_labelFeatureLayerEnableButton"; } }
            public static string esri_mapping_labelClassSQLQueryButton { get { return "esri_mapping_labelClassSQLQueryButton"; } }
            public static string esri_mapping_labelClassExpressionButton { get { return "esri_mapping_labelClassExpressionButton"; } }
            public static string esri_mapping_labelClassClearScalesButton { get { return "esri_mapping_labelClassClearScalesButton"; } }
            public static string esri_mapping_labelClassCreateButton { get { return "esri_mapping_labelClassCreateButton"; } }
            public static string esri_mapping_labelClassCreateSelectedButton { get { return "esri_mapping_labelClassCreateSelectedButton"; } }
            public static string esri_mapping_labelClassPropertiesButton { get { return "esri_mapping_labelClassPropertiesButton"; } }
            public static string esri_mapping_labelClassRemoveButton { get { return "esri_mapping_labelClassRemoveButton"; } }
            public static string esri_mapping_labelClassRemoveSelectedButton { get { return "esri_mapping_labelClassRemoveSelectedButton"; } }
            public static string esri_mapping_labelClassRemoveAllButThisButton { get { return "esri_mapping_labelClassRemoveAllButThisButton"; } }
            public static string esri_mapping_labelClassRenameButton { get { return "esri_mapping_labelClassRenameButton"; } }
            public static string esri_mapping_labelClassCopyButton { get { return "esri_mapping_labelClassCopyButton"; } }
            public static string esri_mapping_labelClassPasteLabelClassButton { get { return "esri_mapping_labelClassPasteLabelClassButton"; } }
            public static string esri_mapping_labelClassPasteLabelingPropsButton { get { return "esri_mapping_labelClassPasteLabelingPropsButton"; } }
            public static string esri_mapping_labelClassPasteTextSymbolButton { get { return "esri_mapping_labelClassPasteTextSymbolButton"; } }
            public static string esri_mapping_labelClassPasteExpressionButton { get { return "esri_mapping_labelClassPasteExpressionButton"; } }
            public static string esri_mapping_labelClassPasteSQLQueryButton { get { return "esri_mapping_labelClassPasteSQLQueryButton"; } }
            public static string esri_mapping_labelClassPasteVisibilityRangeButton { get { return "esri_mapping_labelClassPasteVisibilityRangeButton"; } }
            /// <summary>
            /// These increase and decrease identifiers use the esri_mapping_label prefix and are
            /// separate from the esri_layouts_ text size pair near the top.
            /// </summary>
            public static string esri_mapping_labelTextSymbolIncreaseSizeButton { get { return "esri_mapping_labelTextSymbolIncreaseSizeButton"; } }
            public static string esri_mapping_labelTextSymbolDecreaseSizeButton { get { return "esri_mapping_labelTextSymbolDecreaseSizeButton"; } }
            /// <summary>
            /// The selection identifiers pair a general entry with a LAS points entry:
            /// selectContext with selectLasPointsContext, and clearSelectionButton with
            /// clearSelectionLasPointsButton.
            /// </summary>
            public static string esri_mapping_selectContext { get { return "esri_mapping_selectContext"; } }
            public static string esri_mapping_selectLasPointsContext { get { return "esri_mapping_selectLasPointsContext"; } }
            public static string esri_mapping_clearSelectionButton { get { return "esri_mapping_clearSelectionButton"; } }
            public static string esri_mapping_clearSelectionLasPointsButton { get { return "esri_mapping_clearSelectionLasPointsButton"; } }
            public static string esri_mapping_openSelectionOptionsButton { get { return "esri_mapping_openSelectionOptionsButton"; } }
            /// <summary>
            /// The four info identifiers select which layers are queried: topmost, all, selectable
            /// and those selected in the TOC.
            /// </summary>
            public static string esri_mapping_infoTopmostLayerButton { get { return "esri_mapping_infoTopmostLayerButton"; } }
            public static string esri_mapping_infoAllLayersButton { get { return "esri_mapping_infoAllLayersButton"; } }
            public static string esri_mapping_infoSelectableLayersButton { get { return "esri_mapping_infoSelectableLayersButton"; } }
            public static string esri_mapping_infoSelectedTOCButton { get { return "esri_mapping_infoSelectedTOCButton"; } }
            /// <summary>
            /// The locate dock pane, candidate popup and reverse geocode identifiers share the
            /// esri_mapping_locate or esri_mapping_showLocate start.
            /// </summary>
            public static string esri_mapping_showLocateDockPane { get { return "esri_mapping_showLocateDockPane"; } }
            public static string esri_mapping_locateCandidatePopup { get { return "esri_mapping_locateCandidatePopup"; } }
            public static string esri_mapping_locateReverseGeocode { get { return "esri_mapping_locateReverseGeocode"; } }
            /// <summary>
            /// Constraints, grid and snapping toggles come before the individual snapping-type
            /// identifiers.
            /// </summary>
            public static string esri_mapping_constraintsOnButton { get { return "esri_mapping_constraintsOnButton"; } }
            public static string esri_mapping_gridOnButton { get { return "esri_mapping_gridOnButton"; } }
            public static string esri_mapping_snappingOnButton { get { return "esri_mapping_snappingOnButton"; } }
            /// <summary>
            /// esri_mapping_snappingOnButton2 is a separate string from
            /// esri_mapping_snappingOnButton above it; the trailing "2" is part of the value, so
            /// the two never compare equal.
            /// </summary>
            public static string esri_mapping_snappingOnButton2 { get { return "esri_mapping_snappingOnButton2"; } }
            /// <summary>
            /// The snapping-type identifiers from point through element share the esri_mapping_
            /// prefix and the SnappingButton suffix, with the type word in between.
            /// </summary>
            public static string esri_mapping_pointSnappingButton { get { return "esri_mapping_pointSnappingButton"; } }
            public static string esri_mapping_endSnappingButton { get { return "esri_mapping_endSnappingButton"; } }
            public static string esri_mapping_vertexSnappingButton { get { return "esri_mapping_vertexSnappingButton"; } }
            public static string esri_mapping_edgeSnappingButton { get { return "esri_mapping_edgeSnappingButton"; } }
            public static string esri_mapping_intersectionSnappingButton { get { return "esri_mapping_intersectionSnappingButton"; } }
            public static string esri_mapping_midpointSnappingButton { get { return "esri_mapping_midpointSnappingButton"; } }
            public static string esri_mapping_tangentSnappingButton { get { return "esri_mapping_tangentSnappingButton"; } }
            public static string esri_mapping_guideSnappingButton { get { return "esri_mapping_guideSnappingButton"; } }
            public static string esri_mapping_elementSnappingButton { get { return "esri_mapping_elementSnappingButton"; } }
            public static string esri_mapping_snappingOptionsButton { get { return "esri_mapping_snappingOptionsButton"; } }
            /// <summary>
            /// This is the last property in the class. Its value differs from
            /// esri_mapping_createThumbnail further up by the trailing "Button", and both are kept
            /// as separate members.
            /// </summary>
            public static string esri_mapping_createThumbnailButton { get { return "esri_mapping_createThumbnailButton"; } }
        }
    }
}
