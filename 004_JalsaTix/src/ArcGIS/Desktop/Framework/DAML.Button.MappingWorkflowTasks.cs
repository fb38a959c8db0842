/*
 * Supplies a fixed set of button identifier strings as static read-only properties, reached as
 * DAML.Button.<name>. Each getter returns a string literal spelled exactly like the property's own
 * name, so callers use a name the compiler checks instead of retyping raw text. The properties
 * have no backing fields, no setters and no shared state. They can be read in any order and from
 * any thread, and every read yields the same non-null, non-empty value.
 */
namespace ArcGIS.Desktop.Framework
{
    public static partial class DAML
    {
        public static partial class Button
        {
            /// <summary>
            /// Every property here follows one pattern: a getter with no field behind it that
            /// returns a literal equal to the property name. So
            /// nameof(DAML.Button.esri_mapping_browseThumbnailButton) and the returned value
            /// compare equal. Identical string literals within an assembly are interned, so
            /// repeated reads return the same string instance rather than allocating a new one.
            /// </summary>
            public static string esri_mapping_browseThumbnailButton { get { return "esri_mapping_browseThumbnailButton"; } }

            /// <summary>
            /// The values keep exact casing, and C# string equality is ordinal by default. For
            /// example, "esri_mapping_EnableAnimationButton" with a capital E would not equal the
            /// value returned here. Code comparing against these values should take them from the
            /// property, not from retyped text.
            /// </summary>
            public static string esri_mapping_enableAnimationButton { get { return "esri_mapping_enableAnimationButton"; } }

            /// <summary>
            /// The animation values share the esri_mapping_animation stem and are otherwise
            /// unrelated strings. For example, this one returns the 33-character text
            /// "esri_mapping_animationRemoveTrack": 5 for esri_, 8 for mapping_ and 20 for
            /// animationRemoveTrack.
            /// </summary>
            public static string esri_mapping_animationRemoveTrack { get { return "esri_mapping_animationRemoveTrack"; } }

            public static string esri_mapping_animationExportButton { get { return "esri_mapping_animationExportButton"; } }

            public static string esri_mapping_animationPreviewButton { get { return "esri_mapping_animationPreviewButton"; } }

            public static string esri_mapping_animationLockViewSizeButton { get { return "esri_mapping_animationLockViewSizeButton"; } }

            public static string esri_mapping_animationTimelineButton { get { return "esri_mapping_animationTimelineButton"; } }

            /// <summary>
            /// These four feedback values differ only in the word before Feedback: extrudedPath,
            /// keyPath, key and path. If a property name is misspelt, the code fails to compile. A
            /// misspelt retyped literal would compile and simply never match.
            /// </summary>
            public static string esri_mapping_extrudedPathFeedbackButton { get { return "esri_mapping_extrudedPathFeedbackButton"; } }

            public static string esri_mapping_keyPathFeedbackButton { get { return "esri_mapping_keyPathFeedbackButton"; } }

            public static string esri_mapping_keyFeedbackButton { get { return "esri_mapping_keyFeedbackButton"; } }

            public static string esri_mapping_pathFeedbackButton { get { return "esri_mapping_pathFeedbackButton"; } }

            /// <summary>
            /// This generic value and the five typed transition values further down are six
            /// separate strings. The generic one is not a substring of any typed one, because the
            /// typed names write a capital A in AppendTransitionButton while this one has a
            /// lower-case a straight after esri_mapping_.
            /// </summary>
            public static string esri_mapping_appendTransitionButton { get { return "esri_mapping_appendTransitionButton"; } }

            /// <summary>
            /// The three offline values sit between the generic and the typed transition entries.
            /// Where a property is declared in the class has no effect on its value or on how it is
            /// read.
            /// </summary>
            public static string esri_mapping_offlineDownloadButton { get { return "esri_mapping_offlineDownloadButton"; } }

            public static string esri_mapping_offlineSyncButton { get { return "esri_mapping_offlineSyncButton"; } }

            public static string esri_mapping_offlineRemoveButton { get { return "esri_mapping_offlineRemoveButton"; } }

            /// <summary>
            /// The typed transition values all end in AppendTransitionButton and begin with a
            /// different word: fixed, adjustable, linear, hop or stepped. A test such as
            /// EndsWith("AppendTransitionButton") with ordinal comparison would match these five
            /// but not the generic one.
            /// </summary>
            public static string esri_mapping_fixedAppendTransitionButton { get { return "esri_mapping_fixedAppendTransitionButton"; } }

            public static string esri_mapping_adjustableAppendTransitionButton { get { return "esri_mapping_adjustableAppendTransitionButton"; } }

            public static string esri_mapping_linearAppendTransitionButton { get { return "esri_mapping_linearAppendTransitionButton"; } }

            public static string esri_mapping_hopAppendTransitionButton { get { return "esri_mapping_hopAppendTransitionButton"; } }

            public static string esri_mapping_steppedAppendTransitionButton { get { return "esri_mapping_steppedAppendTransitionButton"; } }

            /// <summary>
            /// Six values share the InteractiveAnalysisButton suffix. Two of them, moveTo and
            /// moveCameraTo, both begin with "move", but neither string contains the other, so
            /// exact comparison tells them apart.
            /// </summary>
            public static string esri_mapping_startInteractiveAnalysisButton { get { return "esri_mapping_startInteractiveAnalysisButton"; } }

            public static string esri_mapping_clearInteractiveAnalysisButton { get { return "esri_mapping_clearInteractiveAnalysisButton"; } }

            public static string esri_mapping_moveToInteractiveAnalysisButton { get { return "esri_mapping_moveToInteractiveAnalysisButton"; } }

            public static string esri_mapping_rotateToInteractiveAnalysisButton { get { return "esri_mapping_rotateToInteractiveAnalysisButton"; } }

            public static string esri_mapping_moveCameraToInteractiveAnalysisButton { get { return "esri_mapping_moveCameraToInteractiveAnalysisButton"; } }

            public static string esri_mapping_deleteInteractiveAnalysisButton { get { return "esri_mapping_deleteInteractiveAnalysisButton"; } }

            /// <summary>
            /// The three properties identifiers name lineOfSight, viewDome and viewshed. Like every
            /// entry here, each returns its own name and nothing depends on another entry.
            /// </summary>
            public static string esri_mapping_lineOfSightPropertiesButton { get { return "esri_mapping_lineOfSightPropertiesButton"; } }

            public static string esri_mapping_viewDomePropertiesButton { get { return "esri_mapping_viewDomePropertiesButton"; } }

            public static string esri_mapping_viewshedPropertiesButton { get { return "esri_mapping_viewshedPropertiesButton"; } }

            /// <summary>
            /// The selected-layers values begin the run of layer entries. Each getter is
            /// independent: removing or renaming one property changes only that property's callers,
            /// since no other member reads it.
            /// </summary>
            public static string esri_mapping_removeSelectedLayersButton { get { return "esri_mapping_removeSelectedLayersButton"; } }

            public static string esri_mapping_zoomToSelectedLayersButton { get { return "esri_mapping_zoomToSelectedLayersButton"; } }

            public static string esri_mapping_selectedLayerPropertiesButton { get { return "esri_mapping_selectedLayerPropertiesButton"; } }

            /// <summary>
            /// This value contains the whole of esri_mapping_selectedLayerPropertiesButton only if
            /// "single" is skipped, so neither string is a prefix or substring of the other. They
            /// stay distinct under ordinal comparison.
            /// </summary>
            public static string esri_mapping_singleSelectedLayerPropertiesButton { get { return "esri_mapping_singleSelectedLayerPropertiesButton"; } }

            /// <summary>
            /// Three group-layer creation values differ only in an optional 2D or 3D inside the
            /// name. The plain one, esri_mapping_newGroupLayerButton, is not a prefix of the other
            /// two, because the digit comes straight after "new".
            /// </summary>
            public static string esri_mapping_newGroupLayerButton { get { return "esri_mapping_newGroupLayerButton"; } }

            public static string esri_mapping_new2DGroupLayerButton { get { return "esri_mapping_new2DGroupLayerButton"; } }

            public static string esri_mapping_new3DGroupLayerButton { get { return "esri_mapping_new3DGroupLayerButton"; } }

            /// <summary>
            /// Grouping and ungrouping use different plural forms: selectedLayers for grouping and
            /// selectedLayer for ungrouping. Each literal must be matched exactly as written.
            /// </summary>
            public static string esri_mapping_groupSelectedLayersButton { get { return "esri_mapping_groupSelectedLayersButton"; } }

            public static string esri_mapping_ungroupSelectedLayerButton { get { return "esri_mapping_ungroupSelectedLayerButton"; } }

            public static string esri_mapping_selectedLayerSymbologyButton { get { return "esri_mapping_selectedLayerSymbologyButton"; } }

            /// <summary>
            /// The two "make only" values differ by Selectable versus Snappable. Both keep the same
            /// casing pattern as their property names.
            /// </summary>
            public static string esri_mapping_makeOnlySelectableLayerButton { get { return "esri_mapping_makeOnlySelectableLayerButton"; } }

            public static string esri_mapping_makeOnlySnappableLayerButton { get { return "esri_mapping_makeOnlySnappableLayerButton"; } }

            public static string esri_mapping_zoomToMakeVisibleButton { get { return "esri_mapping_zoomToMakeVisibleButton"; } }

            /// <summary>
            /// The four ordering values pair front and back with the verbs bring and send.
            /// esri_mapping_bringToFrontButton and esri_mapping_bringForwardButton share only the
            /// "esri_mapping_bring" prefix.
            /// </summary>
            public static string esri_mapping_bringToFrontButton { get { return "esri_mapping_bringToFrontButton"; } }

            public static string esri_mapping_bringForwardButton { get { return "esri_mapping_bringForwardButton"; } }

            public static string esri_mapping_sendToBackButton { get { return "esri_mapping_sendToBackButton"; } }

            public static string esri_mapping_sendBackwardButton { get { return "esri_mapping_sendBackwardButton"; } }

            public static string esri_mapping_depthPriorityButton { get { return "esri_mapping_depthPriorityButton"; } }

            /// <summary>
            /// The layer-selection values all end in LayerSelectionButton. Unlike them, the
            /// select-all-in-layer entry two properties below uses the esri_editing prefix.
            /// </summary>
            public static string esri_mapping_zoomToLayerSelectionButton { get { return "esri_mapping_zoomToLayerSelectionButton"; } }

            public static string esri_mapping_panToLayerSelectionButton { get { return "esri_mapping_panToLayerSelectionButton"; } }

            public static string esri_mapping_clearLayerSelectionButton { get { return "esri_mapping_clearLayerSelectionButton"; } }

            public static string esri_mapping_switchLayerSelectionButton { get { return "esri_mapping_switchLayerSelectionButton"; } }

            public static string esri_mapping_selectAllLayerSelectionButton { get { return "esri_mapping_selectAllLayerSelectionButton"; } }

            /// <summary>
            /// This value's prefix is esri_editing, although it sits among esri_mapping entries. A
            /// value's prefix cannot be inferred from where it appears in this class.
            /// </summary>
            public static string esri_editing_selectAllInLayer { get { return "esri_editing_selectAllInLayer"; } }

            public static string esri_mapping_createSelectionLayerButton { get { return "esri_mapping_createSelectionLayerButton"; } }

            /// <summary>
            /// This value is the earlier createSelectionLayerButton text with "_Ribbon" appended.
            /// That makes the base value a prefix of this one, so a StartsWith test on the base
            /// string would match both. Only an equality test separates them.
            /// </summary>
            public static string esri_mapping_createSelectionLayerButton_Ribbon { get { return "esri_mapping_createSelectionLayerButton_Ribbon"; } }

            /// <summary>
            /// The standalone-table and standalone-video entries follow the same
            /// removeSelected...Button form. One spells Tables and the other Videos, and the plural
            /// is part of each value.
            /// </summary>
            public static string esri_mapping_removeSelectedStandaloneTablesButton { get { return "esri_mapping_removeSelectedStandaloneTablesButton"; } }

            public static string esri_mapping_selectedTablePropertiesButton { get { return "esri_mapping_selectedTablePropertiesButton"; } }

            public static string esri_mapping_removeSelectedStandaloneVideosButton { get { return "esri_mapping_removeSelectedStandaloneVideosButton"; } }

            public static string esri_mapping_showStandaloneVideoMetadataPaneButton { get { return "esri_mapping_showStandaloneVideoMetadataPaneButton"; } }

            public static string esri_mapping_layerClearScalesButton { get { return "esri_mapping_layerClearScalesButton"; } }

            public static string esri_mapping_layerFlickerButton { get { return "esri_mapping_layerFlickerButton"; } }

            /// <summary>
            /// Some values carry no Button suffix, such as this one and
            /// esri_mapping_symbolLayersButton's neighbour esri_mapping_layerDisplayFilters. A
            /// suffix check is therefore not a reliable way to recognise members of this class.
            /// </summary>
            public static string esri_mapping_showLayerSymbologyDockPane { get { return "esri_mapping_showLayerSymbologyDockPane"; } }

            public static string esri_mapping_symbolLayersButton { get { return "esri_mapping_symbolLayersButton"; } }

            public static string esri_mapping_layerDisplayFilters { get { return "esri_mapping_layerDisplayFilters"; } }

            public static string esri_mapping_openDefQueryButton { get { return "esri_mapping_openDefQueryButton"; } }

            public static string esri_mapping_annotateSelectedButton { get { return "esri_mapping_annotateSelectedButton"; } }

            public static string esri_mapping_labelToAnnotationButton { get { return "esri_mapping_labelToAnnotationButton"; } }

            public static string esri_mapping_copyRecordsButton { get { return "esri_mapping_copyRecordsButton"; } }

            public static string esri_mapping_streamingDataPropertiesButton { get { return "esri_mapping_streamingDataPropertiesButton"; } }

            /// <summary>
            /// Both scene-layer values embed SceneLayer. The select-all one repeats the
            /// LayerSelectionButton ending used by the plain layer entries above, with Scene
            /// inserted before it.
            /// </summary>
            public static string esri_mapping_labelSceneLayerEnableButton { get { return "esri_mapping_labelSceneLayerEnableButton"; } }

            public static string esri_mapping_selectAllSceneLayerSelectionButton { get { return "esri_mapping_selectAllSceneLayerSelectionButton"; } }

            /// <summary>
            /// The version and time values begin with different verbs (change, create) or nouns
            /// (version, historical). Each is exactly its property name.
            /// </summary>
            public static string esri_mapping_changeVersionButton { get { return "esri_mapping_changeVersionButton"; } }

            public static string esri_mapping_changeTimeButton { get { return "esri_mapping_changeTimeButton"; } }

            public static string esri_mapping_versionViewButton { get { return "esri_mapping_versionViewButton"; } }

            public static string esri_mapping_createNewVersionButton { get { return "esri_mapping_createNewVersionButton"; } }

            public static string esri_mapping_historicalViewButton { get { return "esri_mapping_historicalViewButton"; } }

            /// <summary>
            /// The three bookmark values end without a Button suffix, as in createBookmark,
            /// showBookmarksWindow and showBookmarkDescription. Note the plural Bookmarks in only
            /// the middle one.
            /// </summary>
            public static string esri_mapping_createBookmark { get { return "esri_mapping_createBookmark"; } }

            public static string esri_mapping_showBookmarksWindow { get { return "esri_mapping_showBookmarksWindow"; } }

            public static string esri_mapping_showBookmarkDescription { get { return "esri_mapping_showBookmarkDescription"; } }

            /// <summary>
            /// The raster view values mix casing inside the name, as in rasterMnuViewOneToOne. That
            /// exact spelling, including Mnu, is what the getter returns.
            /// </summary>
            public static string esri_mapping_rasterBackground { get { return "esri_mapping_rasterBackground"; } }

            public static string esri_mapping_rasterMnuViewOneToOne { get { return "esri_mapping_rasterMnuViewOneToOne"; } }

            public static string esri_mapping_rasterViewNorthUp { get { return "esri_mapping_rasterViewNorthUp"; } }

            public static string esri_mapping_rasterViewTopUp { get { return "esri_mapping_rasterViewTopUp"; } }

            /// <summary>
            /// The raster selection and mosaic values run through the next several properties. Each
            /// returns a literal with no computation, so reading one has no side effects and cannot
            /// fail.
            /// </summary>
            public static string esri_mapping_addSelectedRastersToViewButton { get { return "esri_mapping_addSelectedRastersToViewButton"; } }

            public static string esri_mapping_selectVisibleRastersButton { get { return "esri_mapping_selectVisibleRastersButton"; } }

            public static string esri_mapping_lockToSelectedRastersButton { get { return "esri_mapping_lockToSelectedRastersButton"; } }

            public static string esri_mapping_reselectPrimaryButton { get { return "esri_mapping_reselectPrimaryButton"; } }

            public static string esri_mapping_rasterSelectAllLayerSelectionButton { get { return "esri_mapping_rasterSelectAllLayerSelectionButton"; } }

            public static string esri_mapping_rasterClearLayerSelectionButton { get { return "esri_mapping_rasterClearLayerSelectionButton"; } }

            /// <summary>
            /// Custom and remove band-combination values share BandCombinationButton and differ
            /// only in the leading word.
            /// </summary>
            public static string esri_mapping_customBandCombinationButton { get { return "esri_mapping_customBandCombinationButton"; } }

            public static string esri_mapping_removeBandCombinationButton { get { return "esri_mapping_removeBandCombinationButton"; } }

            public static string esri_mapping_createMosaicDatasetButton { get { return "esri_mapping_createMosaicDatasetButton"; } }

            public static string esri_mapping_rasterLayerSymbologyButton { get { return "esri_mapping_rasterLayerSymbologyButton"; } }

            public static string esri_mapping_openRasterMosaicRulePageButton { get { return "esri_mapping_openRasterMosaicRulePageButton"; } }

            public static string esri_mapping_openRasterProcessingTemplatesPageButton { get { return "esri_mapping_openRasterProcessingTemplatesPageButton"; } }

            public static string esri_mapping_addCustomRasterProcessingTemplateButton { get { return "esri_mapping_addCustomRasterProcessingTemplateButton"; } }

            /// <summary>
            /// This value ends in ViewMode with no Button suffix, like several others here.
            /// </summary>
            public static string esri_mapping_toggleImageServiceViewMode { get { return "esri_mapping_toggleImageServiceViewMode"; } }

            public static string esri_mapping_filterByVariablesButton { get { return "esri_mapping_filterByVariablesButton"; } }

            public static string esri_mapping_openRangeDefinitionPageButton { get { return "esri_mapping_openRangeDefinitionPageButton"; } }

            /// <summary>
            /// The three selected-layer view values pair with the fieldview, subtypeview and
            /// domainview groups that follow, but that pairing exists only in the names. No code
            /// here links them.
            /// </summary>
            public static string esri_mapping_selectedLayerFieldsViewButton { get { return "esri_mapping_selectedLayerFieldsViewButton"; } }

            public static string esri_mapping_selectedLayerSubtypesViewButton { get { return "esri_mapping_selectedLayerSubtypesViewButton"; } }

            public static string esri_mapping_selectedLayerDomainsViewButton { get { return "esri_mapping_selectedLayerDomainsViewButton"; } }

            /// <summary>
            /// The fieldview values use the singular "fieldview", while the two create-new-field
            /// and commit values below use "fieldsview". The extra s is part of those strings, so
            /// "esri_fieldview_commitButton" would not equal any value returned here.
            /// </summary>
            public static string esri_fieldview_editCopyButton { get { return "esri_fieldview_editCopyButton"; } }

            public static string esri_fieldview_editPasteButton { get { return "esri_fieldview_editPasteButton"; } }

            public static string esri_fieldview_editCutButton { get { return "esri_fieldview_editCutButton"; } }

            public static string esri_fieldview_editDeleteButton { get { return "esri_fieldview_editDeleteButton"; } }

            public static string esri_fieldview_domainsButton { get { return "esri_fieldview_domainsButton"; } }

            public static string esri_fieldview_subtypesButton { get { return "esri_fieldview_subtypesButton"; } }

            /// <summary>
            /// Both of these use the plural "fieldsview" prefix and lower-case createnewfield.
            /// Casing inside the literal is exact, so createNewField would be a different string.
            /// </summary>
            public static string esri_fieldsview_createnewfieldButton { get { return "esri_fieldsview_createnewfieldButton"; } }

            public static string esri_fieldsview_commitButton { get { return "esri_fieldsview_commitButton"; } }

            /// <summary>
            /// The subtypeview values use the singular prefix through
            /// esri_subtypeview_fieldsButton. The commit value below switches to "subtypesview",
            /// mirroring the fieldsview case.
            /// </summary>
            public static string esri_subtypeview_editCopyButton { get { return "esri_subtypeview_editCopyButton"; } }

            public static string esri_subtypeview_editPasteButton { get { return "esri_subtypeview_editPasteButton"; } }

            public static string esri_subtypeview_editCutButton { get { return "esri_subtypeview_editCutButton"; } }

            public static string esri_subtypeview_editDeleteButton { get { return "esri_subtypeview_editDeleteButton"; } }

            /// <summary>
            /// The undo and redo values end in editUndo and editRedo with no Button suffix, unlike
            /// the copy, paste, cut and delete entries beside them.
            /// </summary>
            public static string esri_subtypeview_editUndo { get { return "esri_subtypeview_editUndo"; } }

            public static string esri_subtypeview_editRedo { get { return "esri_subtypeview_editRedo"; } }

            public static string esri_subtypeview_designButton { get { return "esri_subtypeview_designButton"; } }

            public static string esri_subtypeview_domainsButton { get { return "esri_subtypeview_domainsButton"; } }

            public static string esri_subtypeview_fieldsButton { get { return "esri_subtypeview_fieldsButton"; } }

            public static string esri_subtypesview_commitButton { get { return "esri_subtypesview_commitButton"; } }

            /// <summary>
            /// The domainview values keep the singular prefix throughout, including the commit
            /// entry. So all six begin with "esri_domainview_".
            /// </summary>
            public static string esri_domainview_editCopyButton { get { return "esri_domainview_editCopyButton"; } }

            public static string esri_domainview_editPasteButton { get { return "esri_domainview_editPasteButton"; } }

            public static string esri_domainview_editCutButton { get { return "esri_domainview_editCutButton"; } }

            public static string esri_domainview_editDeleteButton { get { return "esri_domainview_editDeleteButton"; } }

            public static string esri_domainview_createnewdomainButton { get { return "esri_domainview_createnewdomainButton"; } }

            public static string esri_domainview_commitButton { get { return "esri_domainview_commitButton"; } }

            /// <summary>
            /// The versionview values share the "esri_versionview_" prefix. One of them starts its
            /// final part with a capital letter, as noted at that property.
            /// </summary>
            public static string esri_versionview_newVersionButton { get { return "esri_versionview_newVersionButton"; } }

            public static string esri_versionview_deleteVersionButton { get { return "esri_versionview_deleteVersionButton"; } }

            public static string esri_versionview_refreshVersionButton { get { return "esri_versionview_refreshVersionButton"; } }

            /// <summary>
            /// Here the part after the prefix begins with an upper-case C
            /// (ChangeToSelectedVersionButton), while its neighbours begin lower-case. The returned
            /// text matches the property name exactly, capital included.
            /// </summary>
            public static string esri_versionview_ChangeToSelectedVersionButton { get { return "esri_versionview_ChangeToSelectedVersionButton"; } }

            public static string esri_versionview_reconcileVersionButton { get { return "esri_versionview_reconcileVersionButton"; } }

            public static string esri_versionview_commitButton { get { return "esri_versionview_commitButton"; } }

            public static string esri_mapping_addArchiveTableButton { get { return "esri_mapping_addArchiveTableButton"; } }

            /// <summary>
            /// The three popup values share the PopupsButton ending. They differ only by design,
            /// enable or disable.
            /// </summary>
            public static string esri_mapping_designPopupsButton { get { return "esri_mapping_designPopupsButton"; } }

            public static string esri_mapping_enablePopupsButton { get { return "esri_mapping_enablePopupsButton"; } }

            public static string esri_mapping_disablePopupsButton { get { return "esri_mapping_disablePopupsButton"; } }

            /// <summary>
            /// The candidate-location values end in CandidateLocation with no Button suffix. Zoom
            /// and pan are the only difference between them.
            /// </summary>
            public static string esri_mapping_zoomToCandidateLocation { get { return "esri_mapping_zoomToCandidateLocation"; } }

            public static string esri_mapping_panToCandidateLocation { get { return "esri_mapping_panToCandidateLocation"; } }

            /// <summary>
            /// Of the three table-record values, only the select-all one ends in Button. The switch
            /// and clear entries end in Selection.
            /// </summary>
            public static string esri_mapping_selectAllTableRecordsButton { get { return "esri_mapping_selectAllTableRecordsButton"; } }

            public static string esri_mapping_switchTableRecordSelection { get { return "esri_mapping_switchTableRecordSelection"; } }

            public static string esri_mapping_clearTableRecordSelection { get { return "esri_mapping_clearTableRecordSelection"; } }

            public static string esri_mapping_hideSelectedFeaturesButton { get { return "esri_mapping_hideSelectedFeaturesButton"; } }

            public static string esri_mapping_showHiddenFeaturesButton { get { return "esri_mapping_showHiddenFeaturesButton"; } }

            /// <summary>
            /// The local feature cache values run the words together as localFeatureCacheFillCache
            /// and localFeatureCacheClearCache. Each repeats "Cache" at the end of the string.
            /// </summary>
            public static string esri_mapping_localFeatureCacheFillCache { get { return "esri_mapping_localFeatureCacheFillCache"; } }

            public static string esri_mapping_localFeatureCacheClearCache { get { return "esri_mapping_localFeatureCacheClearCache"; } }

            public static string esri_mapping_infographicSettingsButton { get { return "esri_mapping_infographicSettingsButton"; } }

            /// <summary>
            /// The KML values write KML in upper case inside each name, for example moveToKMLNode.
            /// Ordinal equality would not match a value written with Kml.
            /// </summary>
            public static string esri_mapping_moveToKMLNode { get { return "esri_mapping_moveToKMLNode"; } }

            public static string esri_mapping_zoomToSelectedKMLFeatures { get { return "esri_mapping_zoomToSelectedKMLFeatures"; } }

            public static string esri_mapping_panToSelectedKMLFeatures { get { return "esri_mapping_panToSelectedKMLFeatures"; } }

            public static string esri_mapping_flashSelectedKMLPlacemarks { get { return "esri_mapping_flashSelectedKMLPlacemarks"; } }

            public static string esri_mapping_showKMLPopup { get { return "esri_mapping_showKMLPopup"; } }

            public static string esri_mapping_labelKMLLayerEnableButton { get { return "esri_mapping_labelKMLLayerEnableButton"; } }

            public static string esri_mapping_refreshKMLLayerButton { get { return "esri_mapping_refreshKMLLayerButton"; } }

            /// <summary>
            /// The two geocode-table values differ by tool versus wizard at the start of the name.
            /// </summary>
            public static string esri_mapping_toolGeocodeTableButton { get { return "esri_mapping_toolGeocodeTableButton"; } }

            public static string esri_mapping_wizardGeocodeTableButton { get { return "esri_mapping_wizardGeocodeTableButton"; } }

            /// <summary>
            /// The three streaming-data values share the esri_mapping_streamingData stem already
            /// used by streamingDataPropertiesButton above.
            /// </summary>
            public static string esri_mapping_streamingDataStartStreamButton { get { return "esri_mapping_streamingDataStartStreamButton"; } }

            public static string esri_mapping_streamingDataStopStreamButton { get { return "esri_mapping_streamingDataStopStreamButton"; } }

            public static string esri_mapping_streamingDataDiscardObservationsButton { get { return "esri_mapping_streamingDataDiscardObservationsButton"; } }

            /// <summary>
            /// This is the only value here without the "esri_" prefix. Code that filters
            /// identifiers by that prefix would skip it, so prefix checks can't stand in for
            /// membership in this class.
            /// </summary>
            public static string RGDBProjectItemSyncButton { get { return "RGDBProjectItemSyncButton"; } }

            /// <summary>
            /// The tasks values share the "esri_tasks_" prefix and mostly capitalise the first
            /// letter after it, as in ShowTasks. This differs from the lower-case style of the
            /// esri_mapping entries.
            /// </summary>
            public static string esri_tasks_ShowTasks { get { return "esri_tasks_ShowTasks"; } }

            public static string esri_tasks_SaveAsTaskFile { get { return "esri_tasks_SaveAsTaskFile"; } }

            public static string esri_tasks_ShareTaskItem { get { return "esri_tasks_ShareTaskItem"; } }

            public static string esri_tasks_NewProjectTaskItem { get { return "esri_tasks_NewProjectTaskItem"; } }

            /// <summary>
            /// The space before the semicolon lies outside the quotes, so the returned value has no
            /// trailing space. The same holds for every other getter written this way.
            /// </summary>
            public static string esri_tasks_ImportTaskFile { get { return "esri_tasks_ImportTaskFile" ; } }

            public static string esri_tasks_OpenProjectTaskItem { get { return "esri_tasks_OpenProjectTaskItem"; } }

            public static string esri_tasks_EditProjectTaskItem { get { return "esri_tasks_EditProjectTaskItem"; } }

            public static string esri_tasks_UpdateProjectTaskItem { get { return "esri_tasks_UpdateProjectTaskItem"; } }

            public static string esri_tasks_RemoveProjectTaskItem { get { return "esri_tasks_RemoveProjectTaskItem"; } }

            public static string esri_tasks_ProjectTaskItemProperties { get { return "esri_tasks_ProjectTaskItemProperties"; } }

            public static string esri_tasks_SendProjectTaskItemToMail { get { return "esri_tasks_SendProjectTaskItemToMail"; } }

            public static string esri_tasks_SendProjectTaskItemToFile { get { return "esri_tasks_SendProjectTaskItemToFile"; } }

            public static string esri_tasks_ImportOpenTaskFile { get { return "esri_tasks_ImportOpenTaskFile"; } }

            public static string esri_tasks_ProjectTaskFileProperties { get { return "esri_tasks_ProjectTaskFileProperties"; } }

            public static string esri_tasks_Designer { get { return "esri_tasks_Designer"; } }

            public static string esri_tasks_ExitDesigner { get { return "esri_tasks_ExitDesigner"; } }

            /// <summary>
            /// The New... values differ only in their last word, so NewTask is a prefix of
            /// NewTaskGroup and NewStep a prefix of nothing else here. Use equality, not
            /// StartsWith, to tell them apart.
            /// </summary>
            public static string esri_tasks_NewTaskGroup { get { return "esri_tasks_NewTaskGroup"; } }

            public static string esri_tasks_NewTask { get { return "esri_tasks_NewTask"; } }

            public static string esri_tasks_NewStep { get { return "esri_tasks_NewStep" ; } }

            /// <summary>
            /// "esri_tasks_NewPalette" is a prefix of "esri_tasks_NewPaletteStep". As with NewTask
            /// and NewTaskGroup, only an exact comparison separates the two.
            /// </summary>
            public static string esri_tasks_NewPalette { get { return "esri_tasks_NewPalette"; } }

            public static string esri_tasks_NewPaletteStep { get { return "esri_tasks_NewPaletteStep"; } }

            public static string esri_tasks_OpenItem { get { return "esri_tasks_OpenItem" ; } }

            public static string esri_tasks_Cut { get { return "esri_tasks_Cut"; } }

            public static string esri_tasks_Copy { get { return "esri_tasks_Copy"; } }

            public static string esri_tasks_Paste { get { return "esri_tasks_Paste"; } }

            public static string esri_tasks_Rename { get { return "esri_tasks_Rename"; } }

            public static string esri_tasks_Delete { get { return "esri_tasks_Delete"; } }

            /// <summary>
            /// The six Contents values share the "esri_tasks_Contents" stem and differ by one
            /// adjective each. Labelled is spelt with a double l, and that spelling is part of the
            /// returned string.
            /// </summary>
            public static string esri_tasks_ContentsVisible { get { return "esri_tasks_ContentsVisible" ; } }

            public static string esri_tasks_ContentsSelectable { get { return "esri_tasks_ContentsSelectable" ; } }

            public static string esri_tasks_ContentsEditable { get { return "esri_tasks_ContentsEditable" ; } }

            public static string esri_tasks_ContentsSnappable { get { return "esri_tasks_ContentsSnappable" ; } }

            public static string esri_tasks_ContentsSelected { get { return "esri_tasks_ContentsSelected" ; } }

            public static string esri_tasks_ContentsLabelled { get { return "esri_tasks_ContentsLabelled" ; } }

            /// <summary>
            /// The three step values begin with Skip, Run or MoveToNext. Each is returned unchanged
            /// from its literal.
            /// </summary>
            public static string esri_tasks_SkipStep { get { return "esri_tasks_SkipStep" ; } }

            public static string esri_tasks_RunStep { get { return "esri_tasks_RunStep"; } }

            public static string esri_tasks_MoveToNextStep { get { return "esri_tasks_MoveToNextStep"; } }

            /// <summary>
            /// The workflow values use the "esri_workflow_" prefix. Several of them begin with
            /// workflowConnection, so a substring test for that phrase would match several entries
            /// at once.
            /// </summary>
            public static string esri_workflow_workflowConnectionButton { get { return "esri_workflow_workflowConnectionButton"; } }

            public static string esri_workflow_workflowConnectionContextMenuButton { get { return "esri_workflow_workflowConnectionContextMenuButton"; } }

            public static string esri_workflow_workflowConnectionOnlineButton { get { return "esri_workflow_workflowConnectionOnlineButton"; } }

            public static string esri_workflow_openJobPropertiesDockPaneButton { get { return "esri_workflow_openJobPropertiesDockPaneButton"; } }

            public static string esri_workflow_openWorkerDockPaneButton { get { return "esri_workflow_openWorkerDockPaneButton"; } }

            /// <summary>
            /// This value ends in workflowView with no Button suffix. It still follows the rule
            /// that each value equals its property name.
            /// </summary>
            public static string esri_workflow_workflowView { get { return "esri_workflow_workflowView"; } }

            public static string esri_workflow_closeJobButton { get { return "esri_workflow_closeJobButton"; } }

            /// <summary>
            /// The four export values share exportXButton forms: CSV, Job, QueryResults and Report.
            /// CSV is upper case within the string.
            /// </summary>
            public static string esri_workflow_exportCSVButton { get { return "esri_workflow_exportCSVButton"; } }

            public static string esri_workflow_exportJobButton { get { return "esri_workflow_exportJobButton"; } }

            public static string esri_workflow_exportQueryResultsButton { get { return "esri_workflow_exportQueryResultsButton"; } }

            public static string esri_workflow_exportReportButton { get { return "esri_workflow_exportReportButton"; } }

            /// <summary>
            /// The three relationship values differ in the word after job: ParentChild, DependentOn
            /// and DependentTo. All end in RelationshipButton.
            /// </summary>
            public static string esri_workflow_jobParentChildRelationshipButton { get { return "esri_workflow_jobParentChildRelationshipButton"; } }

            public static string esri_workflow_jobDependentOnRelationshipButton { get { return "esri_workflow_jobDependentOnRelationshipButton"; } }

            public static string esri_workflow_jobDependentToRelationshipButton { get { return "esri_workflow_jobDependentToRelationshipButton"; } }

            /// <summary>
            /// These plural values (takeJobsOffline, bringJobsOnline) are distinct from the
            /// singular takeJobOfflineButton and bringJobOnlineButton further down. The strings
            /// differ by one "s", and neither is a prefix of the other.
            /// </summary>
            public static string esri_workflow_takeJobsOfflineButton { get { return "esri_workflow_takeJobsOfflineButton"; } }

            public static string esri_workflow_bringJobsOnlineButton { get { return "esri_workflow_bringJobsOnlineButton"; } }

            public static string esri_workflow_deleteJobsButton { get { return "esri_workflow_deleteJobsButton"; } }

            public static string esri_workflow_deleteVersionsButton { get { return "esri_workflow_deleteVersionsButton"; } }

            public static string esri_workflow_deleteMapsButton { get { return "esri_workflow_deleteMapsButton"; } }

            public static string esri_workflow_subscribeToNotificationsButton { get { return "esri_workflow_subscribeToNotificationsButton"; } }

            /// <summary>
            /// The four context-menu values extend "esri_workflow_workflowConnectionContextMenu"
            /// with Remove, Open, DataWorkspaceLogin or AddUserToGroup plus Button. So
            /// esri_workflow_workflowConnectionContextMenuButton above is not a prefix of any of
            /// them.
            /// </summary>
            public static string esri_workflow_workflowConnectionContextMenuRemoveButton { get { return "esri_workflow_workflowConnectionContextMenuRemoveButton"; } }

            public static string esri_workflow_workflowConnectionContextMenuOpenButton { get { return "esri_workflow_workflowConnectionContextMenuOpenButton"; } }

            public static string esri_workflow_workflowConnectionContextMenuDataWorkspaceLoginButton { get { return "esri_workflow_workflowConnectionContextMenuDataWorkspaceLoginButton"; } }

            public static string esri_workflow_workflowConnectionContextMenuAddUserToGroupButton { get { return "esri_workflow_workflowConnectionContextMenuAddUserToGroupButton"; } }

            /// <summary>
            /// The assign and execution values have no Button suffix. Each is read exactly as its
            /// property name.
            /// </summary>
            public static string esri_workflow_assignToCurrentUser { get { return "esri_workflow_assignToCurrentUser"; } }

            public static string esri_workflow_executionExecute { get { return "esri_workflow_executionExecute"; } }

            public static string esri_workflow_executionMarkAsComplete { get { return "esri_workflow_executionMarkAsComplete"; } }

            public static string esri_workflow_jobRefresh { get { return "esri_workflow_jobRefresh"; } }

            /// <summary>
            /// These are the singular job values. Each is one character shorter than its plural
            /// counterpart above, for example "esri_workflow_takeJobOfflineButton" against
            /// "esri_workflow_takeJobsOfflineButton".
            /// </summary>
            public static string esri_workflow_takeJobOfflineButton { get { return "esri_workflow_takeJobOfflineButton"; } }

            public static string esri_workflow_bringJobOnlineButton { get { return "esri_workflow_bringJobOnlineButton"; } }

            public static string esri_workflow_cloneJobButton { get { return "esri_workflow_cloneJobButton"; } }

            /// <summary>
            /// The AOI values keep AOI in upper case. defineAOIClose is not a prefix of
            /// defineAOISaveAndClose, because the text after AOI differs.
            /// </summary>
            public static string esri_workflow_clearAOI { get { return "esri_workflow_clearAOI"; } }

            public static string esri_workflow_defineAOIClose { get { return "esri_workflow_defineAOIClose"; } }

            public static string esri_workflow_defineAOISaveAndClose { get { return "esri_workflow_defineAOISaveAndClose"; } }

            /// <summary>
            /// The diagram context-menu values end in Run, Check and SetCurrent with Button, and
            /// the last ends in OpenStepHelp without it.
            /// </summary>
            public static string esri_workflow_workflowDiagramContextMenuRunButton { get { return "esri_workflow_workflowDiagramContextMenuRunButton"; } }

            public static string esri_workflow_workflowDiagramContextMenuCheckButton { get { return "esri_workflow_workflowDiagramContextMenuCheckButton"; } }

            public static string esri_workflow_workflowDiagramContextMenuSetCurrentButton { get { return "esri_workflow_workflowDiagramContextMenuSetCurrentButton"; } }

            public static string esri_workflow_workflowDiagramContextMenuOpenStepHelp { get { return "esri_workflow_workflowDiagramContextMenuOpenStepHelp"; } }

            public static string esri_workflow_addTaskFileContextMenuButton { get { return "esri_workflow_addTaskFileContextMenuButton"; } }

            /// <summary>
            /// This final value follows the same rule as every entry before it: the getter returns
            /// a literal equal to the property's name, with no state or side effects.
            /// </summary>
            public static string esri_workflow_createAttachment { get { return "esri_workflow_createAttachment"; } }
        }
    }
}
