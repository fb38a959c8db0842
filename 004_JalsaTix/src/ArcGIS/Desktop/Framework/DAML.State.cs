/*
 * Supplies string identifiers through read-only static properties of the nested static class
 * DAML.State, each of which returns a string literal identical to its own property name. The
 * getters take no input, read and write no fields, and have no side effects, so they can be called
 * in any order, from any thread, and as often as needed. Each returns a non-null, non-empty
 * string. The identifiers are grouped by their leading segment, such as esri_projectItem,
 * esri_mapping, esri_editing or esri_layouts, and code that compares them sees only the literal
 * text, never the property name.
 */
namespace ArcGIS.Desktop.Framework {
    public static partial class DAML {
        public static partial class State {
            /// <summary>
            /// Because these are get-only properties rather than const fields, none of them is a
            /// compile-time constant. They cannot serve as switch case labels, attribute arguments
            /// or default parameter values, so compare them with if/else, Equals or a dictionary
            /// keyed by the returned string.
            /// </summary>
            public static string esri_projectItem_isLocalGeodatabase {
                // Each access runs the getter again, but C# interns string literals, so every call
                // returns the same string instance, and ReferenceEquals on two reads of one
                // property is true.
                get {
                    // The literal matches the property name character for character, so
                    // nameof(esri_projectItem_isLocalGeodatabase) gives the same text. Renaming
                    // the property with a refactoring tool leaves this literal unchanged, and
                    // after that the two no longer match.
                    return "esri_projectItem_isLocalGeodatabase";
                }
            }
            /// <summary>
            /// Part of the esri_projectItem group, which is not contiguous: entries with this
            /// prefix also appear further down, for example the mosaic dataset identifiers and
            /// esri_projectItem_DefaultToolboxSelected. Locate the whole group by searching for the
            /// prefix rather than by position.
            /// </summary>
            public static string esri_projectItem_notGeoDatabaseConnection {
                get {
                    return "esri_projectItem_notGeoDatabaseConnection";
                }
            }
            /// <summary>
            /// Names may carry a State or _state suffix, or none, as these first entries do. Code
            /// that builds or parses identifiers must not assume that any suffix is present.
            /// </summary>
            public static string esri_projectItem_isSqliteDatabase {
                get {
                    return "esri_projectItem_isSqliteDatabase";
                }
            }
            /// <summary>
            /// For example, DAML.State.esri_project_itemOnClipboard evaluates to exactly
            /// "esri_project_itemOnClipboard", with the underscore and the lower-case i kept as
            /// they are written.
            /// </summary>
            public static string esri_project_itemOnClipboard {
                get {
                    return "esri_project_itemOnClipboard";
                }
            }
            /// <summary>
            /// The esri_project entries from here through esri_project_locatorSelected, plus
            /// esri_project_lasDatasetSelected further down, use a different prefix from
            /// esri_projectItem. StartsWith("esri_project_") therefore matches them but does not
            /// match esri_projectItem_isLocalGeodatabase.
            /// </summary>
            public static string esri_project_featureDatasetExtensionSelected {
                get {
                    return "esri_project_featureDatasetExtensionSelected";
                }
            }
            public static string esri_project_fileGDBSelected {
                get {
                    return "esri_project_fileGDBSelected";
                }
            }
            public static string esri_project_shapeFileSelected {
                get {
                    return "esri_project_shapeFileSelected";
                }
            }
            public static string esri_project_cadFileSelected {
                get {
                    return "esri_project_cadFileSelected";
                }
            }
            public static string esri_project_rasterFileSelected {
                get {
                    return "esri_project_rasterFileSelected";
                }
            }
            public static string esri_project_locatorSelected {
                get {
                    return "esri_project_locatorSelected";
                }
            }
            /// <summary>
            /// The getter only returns the identifier text. Nothing here produces a true or false
            /// value, whatever the name suggests.
            /// </summary>
            public static string esri_geodatabase_dummyStateWhichIsAlwaysFalse {
                get {
                    return "esri_geodatabase_dummyStateWhichIsAlwaysFalse";
                }
            }
            /// <summary>
            /// esri_mapping_openProjectState and esri_mapping_openProjectCondition, the latter
            /// defined further down, are different strings, so one cannot stand in for the other in
            /// a string comparison.
            /// </summary>
            public static string esri_mapping_openProjectState {
                get {
                    return "esri_mapping_openProjectState";
                }
            }
            /// <summary>
            /// The literal mixes casing inside one segment, SelectedTableIsNotRegisteredWithGDB. An
            /// ordinal comparison needs those capitals exactly as written, while an
            /// OrdinalIgnoreCase comparison would also accept an all-lower-case spelling.
            /// </summary>
            public static string esri_projectItem_SelectedTableIsNotRegisteredWithGDB {
                get {
                    return "esri_projectItem_SelectedTableIsNotRegisteredWithGDB";
                }
            }
            /// <summary>
            /// esri_favoriteItem is the only identifier here with that leading segment, so a lookup
            /// by prefix for it finds just this entry.
            /// </summary>
            public static string esri_favoriteItem_isPersisted {
                get {
                    return "esri_favoriteItem_isPersisted";
                }
            }
            /// <summary>
            /// This esri_project entry sits apart from the esri_project_*Selected run above. A grep
            /// for the prefix finds it, but reading that run alone does not.
            /// </summary>
            public static string esri_project_lasDatasetSelected {
                get {
                    return "esri_project_lasDatasetSelected";
                }
            }
            /// <summary>
            /// The four mosaicDataset identifiers from here through
            /// esri_projectItem_mosaicDatasetHasLog share the prefix
            /// esri_projectItem_mosaicDatasetHas. They differ only in the final word:
            /// ColorBalancing, SeamLine, StereoModel or Log.
            /// </summary>
            public static string esri_projectItem_mosaicDatasetHasColorBalancing {
                get {
                    return "esri_projectItem_mosaicDatasetHasColorBalancing";
                }
            }
            public static string esri_projectItem_mosaicDatasetHasSeamLine {
                get {
                    return "esri_projectItem_mosaicDatasetHasSeamLine";
                }
            }
            public static string esri_projectItem_mosaicDatasetHasStereoModel {
                get {
                    return "esri_projectItem_mosaicDatasetHasStereoModel";
                }
            }
            public static string esri_projectItem_mosaicDatasetHasLog {
                get {
                    return "esri_projectItem_mosaicDatasetHasLog";
                }
            }
            /// <summary>
            /// This literal uses capitals and underscores together, as in Online_State, so an
            /// exact-match comparison must keep both the capital letters and the underscore before
            /// State.
            /// </summary>
            public static string esri_browsePlaces_Online_State {
                get {
                    return "esri_browsePlaces_Online_State";
                }
            }
            /// <summary>
            /// Unlike the other identifiers here, this one has no esri_ prefix. A test such as
            /// StartsWith("esri_") is false for it, so prefix-based filtering leaves it out.
            /// </summary>
            public static string NoPanes {
                get {
                    return "NoPanes";
                }
            }
            /// <summary>
            /// Only this identifier and esri_editing_tablePane end in Pane. Unlike the visibility
            /// identifiers in the esri_mapping group, neither carries a State or Visibility suffix.
            /// </summary>
            public static string esri_metadata_metadataPane {
                get {
                    return "esri_metadata_metadataPane";
                }
            }
            /// <summary>
            /// The esri_core entries here run through esri_core_previewCanEditBasemapState. Another
            /// one, esri_core_previewShowBasemapState, is placed near the end, so a search by
            /// prefix is needed to see all preview identifiers together.
            /// </summary>
            public static string esri_core_search_orgOnly {
                get {
                    return "esri_core_search_orgOnly";
                }
            }
            public static string esri_core_blockCustomizeDialog {
                get {
                    return "esri_core_blockCustomizeDialog";
                }
            }
            public static string esri_core_projectViewHasSelectedItems {
                get {
                    return "esri_core_projectViewHasSelectedItems";
                }
            }
            public static string esri_core_previewSelectedState {
                get {
                    return "esri_core_previewSelectedState";
                }
            }
            public static string esri_core_previewCanEditBasemapState {
                get {
                    return "esri_core_previewCanEditBasemapState";
                }
            }
            /// <summary>
            /// The data reviewer identifiers use two spellings of their prefix: esri_dataReviewer
            /// here and esri_datareviewer in the next entry. Under ordinal comparison these are
            /// different prefixes, so StartsWith("esri_datareviewer_") is false for this string
            /// unless StringComparison.OrdinalIgnoreCase is passed.
            /// </summary>
            public static string esri_dataReviewer_deleteReviewerRulesState {
                get {
                    return "esri_dataReviewer_deleteReviewerRulesState";
                }
            }
            public static string esri_datareviewer_addReviewerWorkspaceSettingState {
                get {
                    return "esri_datareviewer_addReviewerWorkspaceSettingState";
                }
            }
            /// <summary>
            /// esri_dataReviewer_HasSelectedItems and esri_core_projectViewHasSelectedItems both
            /// mention selected items but are separate strings, and neither matches the other in an
            /// equality test.
            /// </summary>
            public static string esri_dataReviewer_HasSelectedItems {
                get {
                    return "esri_dataReviewer_HasSelectedItems";
                }
            }
            public static string esri_dataReviewer_SelectedOnlyFeatureItems {
                get {
                    return "esri_dataReviewer_SelectedOnlyFeatureItems";
                }
            }
            /// <summary>
            /// The esri_mapping selection identifiers are spread through the file: this run, a
            /// later run from esri_mapping_subtypeValueLayerSelectedState, and the versioning
            /// entries inside the editing block. Collect them by prefix, not by reading one region.
            /// </summary>
            public static string esri_mapping_standaloneTableSelectedState {
                get {
                    return "esri_mapping_standaloneTableSelectedState";
                }
            }
            public static string esri_mapping_allTableLayersSelectedState {
                get {
                    return "esri_mapping_allTableLayersSelectedState";
                }
            }
            public static string esri_mapping_featureLayerSelectedState {
                get {
                    return "esri_mapping_featureLayerSelectedState";
                }
            }
            public static string esri_mapping_sameLayersSelectedState {
                get {
                    return "esri_mapping_sameLayersSelectedState";
                }
            }
            /// <summary>
            /// esri_datareviewer_RunRulesState starts a lower-case-prefix run that is interrupted
            /// by esri_mapping_mapViewingMode2DState. A grep by prefix still finds every
            /// esri_datareviewer entry.
            /// </summary>
            public static string esri_datareviewer_RunRulesState {
                get {
                    return "esri_datareviewer_RunRulesState";
                }
            }
            /// <summary>
            /// The viewing-mode identifiers form a set of three: this 2D one and the two 3D ones,
            /// Perspective and Globe, further down. Code that must recognise any viewing mode has
            /// to check all three literals.
            /// </summary>
            public static string esri_mapping_mapViewingMode2DState {
                get {
                    return "esri_mapping_mapViewingMode2DState";
                }
            }
            public static string esri_datareviewer_RelevantLayersState {
                get {
                    return "esri_datareviewer_RelevantLayersState";
                }
            }
            public static string esri_datareviewer_ManageQualityState {
                get {
                    return "esri_datareviewer_ManageQualityState";
                }
            }
            public static string esri_datareviewer_HasActiveReviewerSessionState {
                get {
                    return "esri_datareviewer_HasActiveReviewerSessionState";
                }
            }
            /// <summary>
            /// This entry ends without a State suffix, unlike most of its esri_datareviewer
            /// neighbours, so appending "State" to the base name would not reproduce this literal.
            /// </summary>
            public static string esri_datareviewer_SessionIsDefault {
                get {
                    return "esri_datareviewer_SessionIsDefault";
                }
            }
            public static string esri_datareviewer_FlagMissingFeaturesState {
                get {
                    return "esri_datareviewer_FlagMissingFeaturesState";
                }
            }
            /// <summary>
            /// The esri_editing block begins here. Its entries carry three different endings: none,
            /// as here, State as in esri_editing_tableOpenState, and _state as in
            /// esri_editing_SplitToolActive_state.
            /// </summary>
            public static string esri_editing_disabledState {
                get {
                    return "esri_editing_disabledState";
                }
            }
            /// <summary>
            /// esri_editing_disabledState and esri_editing_editorDisabled differ in both word order
            /// and suffix, and they are two distinct identifiers, not two spellings of one.
            /// </summary>
            public static string esri_editing_editorDisabled {
                get {
                    return "esri_editing_editorDisabled";
                }
            }
            public static string esri_editing_tablePane {
                get {
                    return "esri_editing_tablePane";
                }
            }
            public static string esri_editing_annoSketching {
                get {
                    return "esri_editing_annoSketching";
                }
            }
            /// <summary>
            /// Three topology identifiers sit together here: UseTopology, NoGDBTopologyLayer and
            /// UseGDBTopology. The esri_editing_UseTopology text is a substring of none of the
            /// others, so a Contains("UseTopology") test would not match
            /// esri_editing_UseGDBTopology.
            /// </summary>
            public static string esri_editing_UseTopology {
                get {
                    return "esri_editing_UseTopology";
                }
            }
            public static string esri_editing_NoGDBTopologyLayer {
                get {
                    return "esri_editing_NoGDBTopologyLayer";
                }
            }
            public static string esri_editing_UseGDBTopology {
                get {
                    return "esri_editing_UseGDBTopology";
                }
            }
            /// <summary>
            /// The digit in 2DMap is part of the literal, so any identifier assembled at run time
            /// must keep it in this position for an exact match.
            /// </summary>
            public static string esri_editing_2DMap {
                get {
                    return "esri_editing_2DMap";
                }
            }
            public static string esri_editing_editFeaturePersistence {
                get {
                    return "esri_editing_editFeaturePersistence";
                }
            }
            public static string esri_editing_HasEdits {
                get {
                    return "esri_editing_HasEdits";
                }
            }
            /// <summary>
            /// The four Z-related identifiers here, ElevationPickerEnabled, SurfacePickerEnabled,
            /// ConstantZEnabled and SurfaceZEnabled, all end in Enabled, so EndsWith("Enabled")
            /// selects exactly these four within the esri_editing group.
            /// </summary>
            public static string esri_editing_ElevationPickerEnabled {
                get {
                    return "esri_editing_ElevationPickerEnabled";
                }
            }
            public static string esri_editing_SurfacePickerEnabled {
                get {
                    return "esri_editing_SurfacePickerEnabled";
                }
            }
            public static string esri_editing_ConstantZEnabled {
                get {
                    return "esri_editing_ConstantZEnabled";
                }
            }
            public static string esri_editing_SurfaceZEnabled {
                get {
                    return "esri_editing_SurfaceZEnabled";
                }
            }
            public static string esri_editing_PointTemplate {
                get {
                    return "esri_editing_PointTemplate";
                }
            }
            public static string esri_editing_LineSketch {
                get {
                    return "esri_editing_LineSketch";
                }
            }
            /// <summary>
            /// Tool identifiers follow the pattern esri_editing_&lt;Name&gt;ToolActive_state, as
            /// this one and esri_editing_DuplicateVerticalToolActive_state and
            /// esri_editing_SelectTopologyToolActive_state do. For example, with &lt;Name&gt; set
            /// to Split this gives the literal on the next lines.
            /// </summary>
            public static string esri_editing_SplitToolActive_state {
                get {
                    return "esri_editing_SplitToolActive_state";
                }
            }
            /// <summary>
            /// Although it sits inside the editing block, this entry and the four after it carry
            /// the esri_mapping prefix. Position in the file does not indicate the prefix.
            /// </summary>
            public static string esri_mapping_TOCSelectionValidForReconcileState {
                get {
                    return "esri_mapping_TOCSelectionValidForReconcileState";
                }
            }
            /// <summary>
            /// The versioning-related esri_mapping identifiers here all contain SelectedIs and end
            /// in State. For example, esri_mapping_dataSourceSelectedIsVersionableState and
            /// esri_mapping_mapMemberSelectedIsVersionableState differ only in dataSource versus
            /// mapMember.
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsVersionableState {
                get {
                    return "esri_mapping_dataSourceSelectedIsVersionableState";
                }
            }
            public static string esri_mapping_mapMemberSelectedIsVersionableState {
                get {
                    return "esri_mapping_mapMemberSelectedIsVersionableState";
                }
            }
            public static string esri_mapping_dataSourceSelectedIsHistoricalVersionState {
                get {
                    return "esri_mapping_dataSourceSelectedIsHistoricalVersionState";
                }
            }
            /// <summary>
            /// This is the longest literal in this block. Its text must be copied exactly, since no
            /// shorter form of it exists here.
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsConnectedAsBranchClientServerState {
                get {
                    return "esri_mapping_dataSourceSelectedIsConnectedAsBranchClientServerState";
                }
            }
            public static string esri_mapping_dataSourceSelectedIsFeatureServiceState {
                get {
                    return "esri_mapping_dataSourceSelectedIsFeatureServiceState";
                }
            }
            /// <summary>
            /// The two TOCItemSelected identifiers use the esri_editing prefix, while the TOC
            /// identifiers around them use esri_mapping. Keep the prefix exactly as written when
            /// matching.
            /// </summary>
            public static string esri_editing_TOCItemSelectedIsValidForPost {
                get {
                    return "esri_editing_TOCItemSelectedIsValidForPost";
                }
            }
            public static string esri_editing_TOCItemSelectedHasConflicts {
                get {
                    return "esri_editing_TOCItemSelectedHasConflicts";
                }
            }
            public static string esri_editing_DuplicateVerticalToolActive_state {
                get {
                    return "esri_editing_DuplicateVerticalToolActive_state";
                }
            }
            /// <summary>
            /// The template-properties page identifiers from here to the end of this run share the
            /// ending Page_state and name the builders, features, relationships, attributes and
            /// annotation pages.
            /// </summary>
            public static string esri_editing_templatePropertiesBuildersPage_state {
                get {
                    return "esri_editing_templatePropertiesBuildersPage_state";
                }
            }
            public static string esri_editing_templatePropertiesFeaturesPage_state {
                get {
                    return "esri_editing_templatePropertiesFeaturesPage_state";
                }
            }
            public static string esri_editing_templatePropertiesRelationshipsPage_state {
                get {
                    return "esri_editing_templatePropertiesRelationshipsPage_state";
                }
            }
            public static string esri_editing_templatePropertiesAttributesPage_state {
                get {
                    return "esri_editing_templatePropertiesAttributesPage_state";
                }
            }
            /// <summary>
            /// The literal must be matched exactly as written here,
            /// templatePropertieAnnotationPage, which differs by one letter from the
            /// templateProperties stem of the four entries above. A prefix test for
            /// "esri_editing_templateProperties" is false for this string.
            /// </summary>
            public static string esri_editing_templatePropertieAnnotationPage_state {
                get {
                    return "esri_editing_templatePropertieAnnotationPage_state";
                }
            }
            public static string esri_editing_SelectTopologyToolActive_state {
                get {
                    return "esri_editing_SelectTopologyToolActive_state";
                }
            }
            /// <summary>
            /// The table identifiers that follow use the stem esri_editing_tables_ with a trailing
            /// s, while this one uses esri_editing_table without it.
            /// StartsWith("esri_editing_tables_") therefore matches the following entries but not
            /// this one or esri_editing_tablePane_Attachments.
            /// </summary>
            public static string esri_editing_tableOpenState {
                get {
                    return "esri_editing_tableOpenState";
                }
            }
            public static string esri_editing_tables_spatialSourceState {
                get {
                    return "esri_editing_tables_spatialSourceState";
                }
            }
            public static string esri_editing_tables_selectedRowsState {
                get {
                    return "esri_editing_tables_selectedRowsState";
                }
            }
            public static string esri_editing_tables_currentRowState {
                get {
                    return "esri_editing_tables_currentRowState";
                }
            }
            public static string esri_editing_tables_canInteractWithMapViewState {
                get {
                    return "esri_editing_tables_canInteractWithMapViewState";
                }
            }
            /// <summary>
            /// Here an underscore separates tablePane from Attachments, so this literal starts with
            /// the text of esri_editing_tablePane. A StartsWith test on that shorter identifier is
            /// true for both, whereas an equality test separates them.
            /// </summary>
            public static string esri_editing_tablePane_Attachments {
                get {
                    return "esri_editing_tablePane_Attachments";
                }
            }
            /// <summary>
            /// The word Field appears twice in a row in activeFieldFieldState, and it must stay
            /// that way for an exact match.
            /// </summary>
            public static string esri_editing_tables_activeFieldFieldState {
                get {
                    return "esri_editing_tables_activeFieldFieldState";
                }
            }
            public static string esri_editing_tables_canDeleteFieldState {
                get {
                    return "esri_editing_tables_canDeleteFieldState";
                }
            }
            public static string esri_editing_tables_isNumericFieldState {
                get {
                    return "esri_editing_tables_isNumericFieldState";
                }
            }
            /// <summary>
            /// This esri_mapping entry lies among esri_editing identifiers. As elsewhere, the
            /// prefix in the text, not the neighbouring entries, decides which group it belongs to.
            /// </summary>
            public static string esri_mapping_FeatureLayerRematchAddressesState {
                get {
                    return "esri_mapping_FeatureLayerRematchAddressesState";
                }
            }
            public static string esri_editing_HasParcelFabric {
                get {
                    return "esri_editing_HasParcelFabric";
                }
            }
            /// <summary>
            /// The esri_geoprocessing identifiers are this one and the two after
            /// esri_mapping_openProjectCondition. Together with
            /// esri_projectItem_DefaultToolboxSelected they form a mixed run where each prefix must
            /// be read from the literal.
            /// </summary>
            public static string esri_geoprocessing_EditingScriptTool {
                get {
                    return "esri_geoprocessing_EditingScriptTool";
                }
            }
            public static string esri_projectItem_DefaultToolboxSelected {
                get {
                    return "esri_projectItem_DefaultToolboxSelected";
                }
            }
            /// <summary>
            /// This is the only identifier in the esri_mapping group that ends in Condition. Code
            /// that expects mapping identifiers to end in State would not match it.
            /// </summary>
            public static string esri_mapping_openProjectCondition {
                get {
                    return "esri_mapping_openProjectCondition";
                }
            }
            /// <summary>
            /// The segment DI is used as written; an identifier built from any other spelling of it
            /// would not equal this literal.
            /// </summary>
            public static string esri_geoprocessing_DI_installed {
                get {
                    return "esri_geoprocessing_DI_installed";
                }
            }
            public static string esri_geoprocessing_ShowPortal {
                get {
                    return "esri_geoprocessing_ShowPortal";
                }
            }
            /// <summary>
            /// The esri_layouts block runs from here to esri_layouts_topoNorthArrowShadowCondition.
            /// Apart from the first few selection entries, its names end in Condition, so
            /// EndsWith("Condition") combined with the esri_layouts_ prefix picks out that part.
            /// </summary>
            public static string esri_layouts_mapFrameActivated {
                get {
                    return "esri_layouts_mapFrameActivated";
                }
            }
            public static string esri_layouts_mapSeriesContents {
                get {
                    return "esri_layouts_mapSeriesContents";
                }
            }
            /// <summary>
            /// The selection identifiers esri_layouts_singleElementSelected through
            /// esri_layouts_selectedMapSurrounds contain no Condition suffix, which sets them apart
            /// from the rest of the layouts block.
            /// </summary>
            public static string esri_layouts_singleElementSelected {
                get {
                    return "esri_layouts_singleElementSelected";
                }
            }
            public static string esri_layouts_selectedElementOrParts {
                get {
                    return "esri_layouts_selectedElementOrParts";
                }
            }
            public static string esri_layouts_selectedElements {
                get {
                    return "esri_layouts_selectedElements";
                }
            }
            public static string esri_layouts_subElementWhole {
                get {
                    return "esri_layouts_subElementWhole";
                }
            }
            public static string esri_layouts_multipleSelectedElements {
                get {
                    return "esri_layouts_multipleSelectedElements";
                }
            }
            public static string esri_layouts_multiLevelSelection {
                get {
                    return "esri_layouts_multiLevelSelection";
                }
            }
            public static string esri_layouts_selectedGroupElements {
                get {
                    return "esri_layouts_selectedGroupElements";
                }
            }
            public static string esri_layouts_selectedMapSurrounds {
                get {
                    return "esri_layouts_selectedMapSurrounds";
                }
            }
            /// <summary>
            /// Surround identifiers follow a four-part pattern: a base &lt;X&gt;Condition and then
            /// &lt;X&gt;BackgroundCondition, &lt;X&gt;BorderCondition and &lt;X&gt;ShadowCondition.
            /// For example, with X = northArrow this gives the four literals from here to
            /// esri_layouts_northArrowShadowCondition.
            /// </summary>
            public static string esri_layouts_northArrowCondition {
                get {
                    return "esri_layouts_northArrowCondition";
                }
            }
            public static string esri_layouts_northArrowBackgroundCondition {
                get {
                    return "esri_layouts_northArrowBackgroundCondition";
                }
            }
            public static string esri_layouts_northArrowBorderCondition {
                get {
                    return "esri_layouts_northArrowBorderCondition";
                }
            }
            public static string esri_layouts_northArrowShadowCondition {
                get {
                    return "esri_layouts_northArrowShadowCondition";
                }
            }
            /// <summary>
            /// meterReference uses the same base, Background, Border and Shadow pattern as
            /// northArrow. Each of the four literals must be listed separately, since none is
            /// derived from another at run time.
            /// </summary>
            public static string esri_layouts_meterReferenceCondition {
                get {
                    return "esri_layouts_meterReferenceCondition";
                }
            }
            public static string esri_layouts_meterReferenceBackgroundCondition {
                get {
                    return "esri_layouts_meterReferenceBackgroundCondition";
                }
            }
            public static string esri_layouts_meterReferenceBorderCondition {
                get {
                    return "esri_layouts_meterReferenceBorderCondition";
                }
            }
            public static string esri_layouts_meterReferenceShadowCondition {
                get {
                    return "esri_layouts_meterReferenceShadowCondition";
                }
            }
            /// <summary>
            /// scaleBar adds two more entries to the four-part pattern, scaleBarLineCondition and
            /// scaleBarPolygonCondition, so six identifiers carry the esri_layouts_scaleBar prefix.
            /// </summary>
            public static string esri_layouts_scaleBarCondition {
                get {
                    return "esri_layouts_scaleBarCondition";
                }
            }
            public static string esri_layouts_scaleBarBackgroundCondition {
                get {
                    return "esri_layouts_scaleBarBackgroundCondition";
                }
            }
            public static string esri_layouts_scaleBarBorderCondition {
                get {
                    return "esri_layouts_scaleBarBorderCondition";
                }
            }
            public static string esri_layouts_scaleBarShadowCondition {
                get {
                    return "esri_layouts_scaleBarShadowCondition";
                }
            }
            public static string esri_layouts_scaleBarLineCondition {
                get {
                    return "esri_layouts_scaleBarLineCondition";
                }
            }
            public static string esri_layouts_scaleBarPolygonCondition {
                get {
                    return "esri_layouts_scaleBarPolygonCondition";
                }
            }
            /// <summary>
            /// mapFrame repeats the pattern. esri_layouts_mapFrameActivated at the start of the
            /// block also shares the esri_layouts_mapFrame prefix, so
            /// StartsWith("esri_layouts_mapFrame") matches five identifiers, not four.
            /// </summary>
            public static string esri_layouts_mapFrameCondition {
                get {
                    return "esri_layouts_mapFrameCondition";
                }
            }
            public static string esri_layouts_mapFrameBackgroundCondition {
                get {
                    return "esri_layouts_mapFrameBackgroundCondition";
                }
            }
            public static string esri_layouts_mapFrameBorderCondition {
                get {
                    return "esri_layouts_mapFrameBorderCondition";
                }
            }
            public static string esri_layouts_mapFrameShadowCondition {
                get {
                    return "esri_layouts_mapFrameShadowCondition";
                }
            }
            /// <summary>
            /// multiMapSurround is the last surround run to place its Background, Border and Shadow
            /// entries next to its base entry. For paragraph, picture, chart, group, multiFrame,
            /// tableFrame, legend and topoNorthArrow, the matching entries appear further down,
            /// away from their bases.
            /// </summary>
            public static string esri_layouts_multiMapSurroundCondition {
                get {
                    return "esri_layouts_multiMapSurroundCondition";
                }
            }
            public static string esri_layouts_multiMapSurroundBackgroundCondition {
                get {
                    return "esri_layouts_multiMapSurroundBackgroundCondition";
                }
            }
            public static string esri_layouts_multiMapSurroundBorderCondition {
                get {
                    return "esri_layouts_multiMapSurroundBorderCondition";
                }
            }
            public static string esri_layouts_multiMapSurroundShadowCondition {
                get {
                    return "esri_layouts_multiMapSurroundShadowCondition";
                }
            }
            /// <summary>
            /// From here through esri_layouts_topoNorthArrowMNCondition the identifiers contain
            /// Point or name point-like parts. esri_layouts_pointCondition is a prefix of none of
            /// them, so exact comparison is required to single it out.
            /// </summary>
            public static string esri_layouts_pointCondition {
                get {
                    return "esri_layouts_pointCondition";
                }
            }
            public static string esri_layouts_groupPointCondition {
                get {
                    return "esri_layouts_groupPointCondition";
                }
            }
            public static string esri_layouts_northArrowPointCondition {
                get {
                    return "esri_layouts_northArrowPointCondition";
                }
            }
            /// <summary>
            /// esri_layouts_extentIndicatorGeneralizationCondition,
            /// esri_layouts_extentIndicatorLeaderLineCondition,
            /// esri_layouts_extentIndicatorCondition and
            /// esri_layouts_extentIndicatorLeaderPolygonCondition are spread across the point, line
            /// and polygon runs. A search for esri_layouts_extentIndicator finds all four.
            /// </summary>
            public static string esri_layouts_extentIndicatorGeneralizationCondition {
                get {
                    return "esri_layouts_extentIndicatorGeneralizationCondition";
                }
            }
            public static string esri_layouts_mapGridPointCondition {
                get {
                    return "esri_layouts_mapGridPointCondition";
                }
            }
            /// <summary>
            /// TN and MN are kept as written. These two literals differ only in those two letters,
            /// so a comparison must include the full text.
            /// </summary>
            public static string esri_layouts_topoNorthArrowTNCondition {
                get {
                    return "esri_layouts_topoNorthArrowTNCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowMNCondition {
                get {
                    return "esri_layouts_topoNorthArrowMNCondition";
                }
            }
            /// <summary>
            /// The line run starts here. Identifiers end in LineCondition, except
            /// esri_layouts_mapGridCondition and esri_layouts_mapGridTextCondition, which sit
            /// inside the run without that ending.
            /// </summary>
            public static string esri_layouts_lineCondition {
                get {
                    return "esri_layouts_lineCondition";
                }
            }
            public static string esri_layouts_groupLineCondition {
                get {
                    return "esri_layouts_groupLineCondition";
                }
            }
            /// <summary>
            /// esri_layouts_tableFrameLineCondition and esri_layouts_tableFrameFieldLineCondition
            /// both start with esri_layouts_tableFrame, as do several later entries, so
            /// StartsWith("esri_layouts_tableFrameField") is needed to separate the field ones.
            /// </summary>
            public static string esri_layouts_tableFrameLineCondition {
                get {
                    return "esri_layouts_tableFrameLineCondition";
                }
            }
            public static string esri_layouts_tableFrameFieldLineCondition {
                get {
                    return "esri_layouts_tableFrameFieldLineCondition";
                }
            }
            public static string esri_layouts_extentIndicatorLeaderLineCondition {
                get {
                    return "esri_layouts_extentIndicatorLeaderLineCondition";
                }
            }
            /// <summary>
            /// The mapGrid identifiers are this one and mapGridLineCondition, mapGridTextCondition
            /// and mapGridPointCondition. Because the last one sits in the point run, a prefix
            /// search is needed to see all four.
            /// </summary>
            public static string esri_layouts_mapGridCondition {
                get {
                    return "esri_layouts_mapGridCondition";
                }
            }
            public static string esri_layouts_mapGridLineCondition {
                get {
                    return "esri_layouts_mapGridLineCondition";
                }
            }
            public static string esri_layouts_mapGridTextCondition {
                get {
                    return "esri_layouts_mapGridTextCondition";
                }
            }
            /// <summary>
            /// The topoNorthArrow identifiers are spread over the point, line and surround runs:
            /// TN, MN, Line, Arc, the base, Text, Background, Border and Shadow.
            /// StartsWith("esri_layouts_topoNorthArrow") collects all nine.
            /// </summary>
            public static string esri_layouts_topoNorthArrowLineCondition {
                get {
                    return "esri_layouts_topoNorthArrowLineCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowArcCondition {
                get {
                    return "esri_layouts_topoNorthArrowArcCondition";
                }
            }
            /// <summary>
            /// Polygon and element-kind conditions begin here, with esri_layouts_textCondition
            /// placed between polygonCondition and groupPolygonCondition.
            /// </summary>
            public static string esri_layouts_polygonCondition {
                get {
                    return "esri_layouts_polygonCondition";
                }
            }
            public static string esri_layouts_textCondition {
                get {
                    return "esri_layouts_textCondition";
                }
            }
            public static string esri_layouts_groupPolygonCondition {
                get {
                    return "esri_layouts_groupPolygonCondition";
                }
            }
            /// <summary>
            /// multiElementCondition and multiFrameCondition share the esri_layouts_multi prefix
            /// with the multiMapSurround entries above, so StartsWith("esri_layouts_multi") matches
            /// all of them.
            /// </summary>
            public static string esri_layouts_multiElementCondition {
                get {
                    return "esri_layouts_multiElementCondition";
                }
            }
            public static string esri_layouts_multiFrameCondition {
                get {
                    return "esri_layouts_multiFrameCondition";
                }
            }
            /// <summary>
            /// esri_layouts_legendCondition is a prefix of none of the other legend literals, since
            /// each of them continues with more text before Condition. An exact comparison still
            /// separates it from legendItem, legendLine and the rest.
            /// </summary>
            public static string esri_layouts_legendCondition {
                get {
                    return "esri_layouts_legendCondition";
                }
            }
            public static string esri_layouts_legendItemCondition {
                get {
                    return "esri_layouts_legendItemCondition";
                }
            }
            public static string esri_layouts_extentIndicatorCondition {
                get {
                    return "esri_layouts_extentIndicatorCondition";
                }
            }
            public static string esri_layouts_extentIndicatorLeaderPolygonCondition {
                get {
                    return "esri_layouts_extentIndicatorLeaderPolygonCondition";
                }
            }
            /// <summary>
            /// The element-kind bases here, paragraph, picture and chart, are paired with
            /// Background, Border and Shadow entries from esri_layouts_paragraphBackgroundCondition
            /// onward. The base and its three variants are never adjacent.
            /// </summary>
            public static string esri_layouts_paragraphCondition {
                get {
                    return "esri_layouts_paragraphCondition";
                }
            }
            public static string esri_layouts_pictureCondition {
                get {
                    return "esri_layouts_pictureCondition";
                }
            }
            public static string esri_layouts_chartCondition {
                get {
                    return "esri_layouts_chartCondition";
                }
            }
            /// <summary>
            /// The groupCondition base is separate from esri_layouts_groupPointCondition,
            /// groupLineCondition and groupPolygonCondition in the geometry runs.
            /// StartsWith("esri_layouts_group") matches all seven group identifiers, including the
            /// three decoration ones below.
            /// </summary>
            public static string esri_layouts_groupCondition {
                get {
                    return "esri_layouts_groupCondition";
                }
            }
            /// <summary>
            /// The four tableFrame condition bases here, tableFrame, tableFramePolygon,
            /// tableFrameField and tableFrameFieldPolygon, mirror the two line variants earlier in
            /// the line run.
            /// </summary>
            public static string esri_layouts_tableFrameCondition {
                get {
                    return "esri_layouts_tableFrameCondition";
                }
            }
            public static string esri_layouts_tableFramePolygonCondition {
                get {
                    return "esri_layouts_tableFramePolygonCondition";
                }
            }
            public static string esri_layouts_tableFrameFieldCondition {
                get {
                    return "esri_layouts_tableFrameFieldCondition";
                }
            }
            public static string esri_layouts_tableFrameFieldPolygonCondition {
                get {
                    return "esri_layouts_tableFrameFieldPolygonCondition";
                }
            }
            /// <summary>
            /// The Background, Border and Shadow triples from here follow the order paragraph,
            /// picture, chart, group, multiFrame, tableFrame, legend and topoNorthArrow. Each
            /// triple's base identifier appears earlier in the layouts block.
            /// </summary>
            public static string esri_layouts_paragraphBackgroundCondition {
                get {
                    return "esri_layouts_paragraphBackgroundCondition";
                }
            }
            public static string esri_layouts_paragraphBorderCondition {
                get {
                    return "esri_layouts_paragraphBorderCondition";
                }
            }
            public static string esri_layouts_paragraphShadowCondition {
                get {
                    return "esri_layouts_paragraphShadowCondition";
                }
            }
            public static string esri_layouts_pictureBackgroundCondition {
                get {
                    return "esri_layouts_pictureBackgroundCondition";
                }
            }
            public static string esri_layouts_pictureBorderCondition {
                get {
                    return "esri_layouts_pictureBorderCondition";
                }
            }
            public static string esri_layouts_pictureShadowCondition {
                get {
                    return "esri_layouts_pictureShadowCondition";
                }
            }
            public static string esri_layouts_chartBackgroundCondition {
                get {
                    return "esri_layouts_chartBackgroundCondition";
                }
            }
            public static string esri_layouts_chartBorderCondition {
                get {
                    return "esri_layouts_chartBorderCondition";
                }
            }
            public static string esri_layouts_chartShadowCondition {
                get {
                    return "esri_layouts_chartShadowCondition";
                }
            }
            public static string esri_layouts_groupBackgroundCondition {
                get {
                    return "esri_layouts_groupBackgroundCondition";
                }
            }
            public static string esri_layouts_groupBorderCondition {
                get {
                    return "esri_layouts_groupBorderCondition";
                }
            }
            public static string esri_layouts_groupShadowCondition {
                get {
                    return "esri_layouts_groupShadowCondition";
                }
            }
            /// <summary>
            /// multiFrame's decoration triple belongs with esri_layouts_multiFrameCondition above,
            /// not with the multiMapSurround triple, although both start with esri_layouts_multi.
            /// </summary>
            public static string esri_layouts_multiFrameBackgroundCondition {
                get {
                    return "esri_layouts_multiFrameBackgroundCondition";
                }
            }
            public static string esri_layouts_multiFrameBorderCondition {
                get {
                    return "esri_layouts_multiFrameBorderCondition";
                }
            }
            public static string esri_layouts_multiFrameShadowCondition {
                get {
                    return "esri_layouts_multiFrameShadowCondition";
                }
            }
            public static string esri_layouts_tableFrameBackgroundCondition {
                get {
                    return "esri_layouts_tableFrameBackgroundCondition";
                }
            }
            public static string esri_layouts_tableFrameBorderCondition {
                get {
                    return "esri_layouts_tableFrameBorderCondition";
                }
            }
            public static string esri_layouts_tableFrameShadowCondition {
                get {
                    return "esri_layouts_tableFrameShadowCondition";
                }
            }
            /// <summary>
            /// Legend has Line and Polygon variants before its decoration triple, as scaleBar does,
            /// so its full set is the base, Item, Line, Polygon, Background, Border and Shadow.
            /// </summary>
            public static string esri_layouts_legendLineCondition {
                get {
                    return "esri_layouts_legendLineCondition";
                }
            }
            public static string esri_layouts_legendPolygonCondition {
                get {
                    return "esri_layouts_legendPolygonCondition";
                }
            }
            public static string esri_layouts_legendBackgroundCondition {
                get {
                    return "esri_layouts_legendBackgroundCondition";
                }
            }
            public static string esri_layouts_legendBorderCondition {
                get {
                    return "esri_layouts_legendBorderCondition";
                }
            }
            public static string esri_layouts_legendShadowCondition {
                get {
                    return "esri_layouts_legendShadowCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowCondition {
                get {
                    return "esri_layouts_topoNorthArrowCondition";
                }
            }
            /// <summary>
            /// esri_layouts_topoNorthArrowTextCondition sits between the base and its decoration
            /// triple. A loop that assumes base, Background, Border, Shadow in order would pair the
            /// wrong literals here.
            /// </summary>
            public static string esri_layouts_topoNorthArrowTextCondition {
                get {
                    return "esri_layouts_topoNorthArrowTextCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowBackgroundCondition {
                get {
                    return "esri_layouts_topoNorthArrowBackgroundCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowBorderCondition {
                get {
                    return "esri_layouts_topoNorthArrowBorderCondition";
                }
            }
            public static string esri_layouts_topoNorthArrowShadowCondition {
                get {
                    return "esri_layouts_topoNorthArrowShadowCondition";
                }
            }
            /// <summary>
            /// The second run of esri_mapping selection identifiers starts here and continues
            /// almost to the end. Most end in SelectedState, but some, such as
            /// esri_mapping_stereoMapState and the two Visibility entries, do not.
            /// </summary>
            public static string esri_mapping_subtypeValueLayerSelectedState {
                get {
                    return "esri_mapping_subtypeValueLayerSelectedState";
                }
            }
            /// <summary>
            /// Wfs, WMTS and WMS are written with different casing in these identifiers (WfsLayer,
            /// WMTSServiceLayer, WMSServiceLayer), so an ordinal match must keep the casing of each
            /// one as written.
            /// </summary>
            public static string esri_mapping_WfsLayerSelectedState {
                get {
                    return "esri_mapping_WfsLayerSelectedState";
                }
            }
            public static string esri_mapping_FeatureLayerWithStreamServiceSelectedState {
                get {
                    return "esri_mapping_FeatureLayerWithStreamServiceSelectedState";
                }
            }
            public static string esri_mapping_subtypeGroupLayerSelectedState {
                get {
                    return "esri_mapping_subtypeGroupLayerSelectedState";
                }
            }
            public static string esri_mapping_inValidGroupLayerSelectedState {
                get {
                    return "esri_mapping_inValidGroupLayerSelectedState";
                }
            }
            /// <summary>
            /// esri_license is the only prefix of its kind here. This entry is grouped with the
            /// mapping identifiers only by position, not by prefix.
            /// </summary>
            public static string esri_license_hasImageAnalystExtensionLicenseState {
                get {
                    return "esri_license_hasImageAnalystExtensionLicenseState";
                }
            }
            /// <summary>
            /// esri_mapping_mapProjectItemState and esri_mapping_mapTypeMapState, further down,
            /// both contain map twice but are unrelated strings. Neither is a prefix of the other.
            /// </summary>
            public static string esri_mapping_mapProjectItemState {
                get {
                    return "esri_mapping_mapProjectItemState";
                }
            }
            public static string esri_mapping_layerSelectedState {
                get {
                    return "esri_mapping_layerSelectedState";
                }
            }
            /// <summary>
            /// The mapType identifiers are this ContainmentMap one and esri_mapping_mapTypeMapState
            /// near the end, and StartsWith("esri_mapping_mapType") finds both.
            /// </summary>
            public static string esri_mapping_mapTypeContainmentMapState {
                get {
                    return "esri_mapping_mapTypeContainmentMapState";
                }
            }
            public static string esri_mapping_groupLayerSelectedState {
                get {
                    return "esri_mapping_groupLayerSelectedState";
                }
            }
            public static string esri_mapping_singleTOCItemSelectedState {
                get {
                    return "esri_mapping_singleTOCItemSelectedState";
                }
            }
            public static string esri_mapping_annotationLayerSelectedState {
                get {
                    return "esri_mapping_annotationLayerSelectedState";
                }
            }
            public static string esri_mapping_mapMemberSelectedIsArchiveEnabledState {
                get {
                    return "esri_mapping_mapMemberSelectedIsArchiveEnabledState";
                }
            }
            public static string esri_mapping_dataLayerSelectedState {
                get {
                    return "esri_mapping_dataLayerSelectedState";
                }
            }
            /// <summary>
            /// NA is kept as written. esri_mapping_NALayerSelectedState and
            /// esri_mapping_NALayerSublayerSelectedState differ by the word Sublayer, so a
            /// StartsWith test on "esri_mapping_NALayer" is true for both.
            /// </summary>
            public static string esri_mapping_NALayerSelectedState {
                get {
                    return "esri_mapping_NALayerSelectedState";
                }
            }
            public static string esri_mapping_NALayerSublayerSelectedState {
                get {
                    return "esri_mapping_NALayerSublayerSelectedState";
                }
            }
            public static string esri_mapping_utilityNetworkLayerSelectedState {
                get {
                    return "esri_mapping_utilityNetworkLayerSelectedState";
                }
            }
            /// <summary>
            /// Sublayer identifiers use different casing: mosaicSublayer and compositeSublayer
            /// here, WMSSubLayer below with a capital L. An ordinal Contains("Sublayer") is false
            /// for the WMS one.
            /// </summary>
            public static string esri_mapping_mosaicSublayerSelectedState {
                get {
                    return "esri_mapping_mosaicSublayerSelectedState";
                }
            }
            public static string esri_mapping_ParcelFabricLayerSelectedState {
                get {
                    return "esri_mapping_ParcelFabricLayerSelectedState";
                }
            }
            public static string esri_mapping_stereoMapState {
                get {
                    return "esri_mapping_stereoMapState";
                }
            }
            public static string esri_mapping_compositeSublayerSelectedState {
                get {
                    return "esri_mapping_compositeSublayerSelectedState";
                }
            }
            public static string esri_mapping_WMTSServiceLayerSelectedState {
                get {
                    return "esri_mapping_WMTSServiceLayerSelectedState";
                }
            }
            public static string esri_mapping_WMSServiceLayerSelectedState {
                get {
                    return "esri_mapping_WMSServiceLayerSelectedState";
                }
            }
            public static string esri_mapping_WMSSubLayerSelectedState {
                get {
                    return "esri_mapping_WMSSubLayerSelectedState";
                }
            }
            public static string esri_mapping_ShapeFileLayerSelectedState {
                get {
                    return "esri_mapping_ShapeFileLayerSelectedState";
                }
            }
            public static string esri_mapping_queryDataConnectionSelectedState {
                get {
                    return "esri_mapping_queryDataConnectionSelectedState";
                }
            }
            public static string esri_mapping_FeatureServiceTableSelectedState {
                get {
                    return "esri_mapping_FeatureServiceTableSelectedState";
                }
            }
            /// <summary>
            /// RemoveLayer and CopyLayer use a verb as their first word, unlike the noun-led layer
            /// identifiers around them. Exact comparison is still the only reliable match.
            /// </summary>
            public static string esri_mapping_RemoveLayerSelectedState {
                get {
                    return "esri_mapping_RemoveLayerSelectedState";
                }
            }
            public static string esri_mapping_CopyLayerSelectedState {
                get {
                    return "esri_mapping_CopyLayerSelectedState";
                }
            }
            public static string esri_mapping_diagramLayerSelectedState {
                get {
                    return "esri_mapping_diagramLayerSelectedState";
                }
            }
            public static string esri_mapping_TOCSupportsGroupLayersState {
                get {
                    return "esri_mapping_TOCSupportsGroupLayersState";
                }
            }
            /// <summary>
            /// The multi-layer identifiers multipleLayersSelected, selectedLayersCanBeGrouped and
            /// layersWithDifferentParentsSelected each end in State but word the selection
            /// differently, so none can be derived from another.
            /// </summary>
            public static string esri_mapping_multipleLayersSelectedState {
                get {
                    return "esri_mapping_multipleLayersSelectedState";
                }
            }
            public static string esri_mapping_selectedLayersCanBeGroupedState {
                get {
                    return "esri_mapping_selectedLayersCanBeGroupedState";
                }
            }
            public static string esri_mapping_layersWithDifferentParentsSelectedState {
                get {
                    return "esri_mapping_layersWithDifferentParentsSelectedState";
                }
            }
            public static string esri_mapping_mapSelectedState {
                get {
                    return "esri_mapping_mapSelectedState";
                }
            }
            public static string esri_mapping_emptyGroupLayerSelectedState {
                get {
                    return "esri_mapping_emptyGroupLayerSelectedState";
                }
            }
            /// <summary>
            /// allOidTablesSelected and the earlier allTableLayersSelected both start with
            /// esri_mapping_all. StartsWith("esri_mapping_all") therefore matches both, and only
            /// equality separates them.
            /// </summary>
            public static string esri_mapping_allOidTablesSelectedState {
                get {
                    return "esri_mapping_allOidTablesSelectedState";
                }
            }
            public static string esri_mapping_validMapMemberSelectedState {
                get {
                    return "esri_mapping_validMapMemberSelectedState";
                }
            }
            public static string esri_mapping_standaloneVideoSelectedState {
                get {
                    return "esri_mapping_standaloneVideoSelectedState";
                }
            }
            public static string esri_mapping_legendClassSelectedState {
                get {
                    return "esri_mapping_legendClassSelectedState";
                }
            }
            /// <summary>
            /// Together with esri_mapping_mapViewingMode2DState above, this and the Globe entry
            /// below form the set of viewing-mode identifiers. All three share the
            /// esri_mapping_mapViewingMode prefix and end in State.
            /// </summary>
            public static string esri_mapping_mapViewingMode3DPerspectiveState {
                get {
                    return "esri_mapping_mapViewingMode3DPerspectiveState";
                }
            }
            public static string esri_mapping_mapViewingMode3DGlobeState {
                get {
                    return "esri_mapping_mapViewingMode3DGlobeState";
                }
            }
            /// <summary>
            /// The two pane-visibility identifiers end in Visibility rather than State. For
            /// example, EndsWith("State") is false for "esri_mapping_symbologyPaneVisibility".
            /// </summary>
            public static string esri_mapping_symbologyPaneVisibility {
                get {
                    return "esri_mapping_symbologyPaneVisibility";
                }
            }
            public static string esri_mapping_labelingPaneVisibility {
                get {
                    return "esri_mapping_labelingPaneVisibility";
                }
            }
            public static string esri_mapping_mapTypeMapState {
                get {
                    return "esri_mapping_mapTypeMapState";
                }
            }
            /// <summary>
            /// This esri_core entry belongs with the preview identifiers earlier in the file,
            /// esri_core_previewSelectedState and esri_core_previewCanEditBasemapState. All three
            /// start with esri_core_preview even though this one is placed among mapping entries.
            /// </summary>
            public static string esri_core_previewShowBasemapState {
                get {
                    return "esri_core_previewShowBasemapState";
                }
            }
            /// <summary>
            /// fieldsView appears in no other identifier here. Like every other entry, its getter
            /// returns its own name, in this case "esri_mapping_fieldsView_hasEditsState", with the
            /// same casing.
            /// </summary>
            public static string esri_mapping_fieldsView_hasEditsState {
                get {
                    return "esri_mapping_fieldsView_hasEditsState";
                }
            }
        }
    }
}
