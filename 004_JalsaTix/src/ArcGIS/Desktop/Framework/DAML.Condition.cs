namespace ArcGIS.Desktop.Framework
{
    /* Auto generated code. Do not modify. */

    // Condition IDs
    public static partial class DAML
    {

        public static partial class Condition
        {
            /// <summary>
            /// TOCSelectionValidForRefreshCondition requires a selection in the TOC that supports refresh.
            /// </summary>
            public static string esri_editing_TOCSelectionValidForRefreshCondition     { get { return "esri_editing_TOCSelectionValidForRefreshCondition"; } }

            /// <summary>
            /// TOCSelectionValidForPostCondition requires a selection in the TOC that supports Post
            /// </summary>
            public static string esri_mapping_TOCSelectionValidForPost_condition        { get { return "esri_mapping_TOCSelectionValidForPost_condition"; } }

            /// <summary>
            /// Conditions are met when reconcile is enabled from states that can have conflicts
            /// </summary>
            public static string esri_editing_reconcileHasConflicts                     { get { return "esri_editing_reconcileHasConflicts"; } }

            /// <summary>
            /// Duplicate Vertical tool conditions.
            /// </summary>
            public static string esri_editing_DuplicateVerticalToolActive_condition     { get { return "esri_editing_DuplicateVerticalToolActive_condition"; } }

            /// <summary>
            /// templatePropertiesBuildersPage_condition requires the Builders page in the Template Properties pane
            /// to be visible
            /// </summary>
            public static string esri_editing_templatePropertiesBuildersPage_condition  { get { return "esri_editing_templatePropertiesBuildersPage_condition"; } }

            /// <summary>
            /// templatePropertiesFeaturesPage_condition requires the Features page in the Template Properties pane
            /// to be visible.
            /// </summary>
            public static string esri_editing_templatePropertiesFeaturesPage_condition  { get { return "esri_editing_templatePropertiesFeaturesPage_condition"; } }

            /// <summary>
            /// templatePropertiesRelationshipsPage_condition requires the Relationships page in the Template Properties pane
            /// to be visible.
            /// </summary>
            public static string esri_editing_templatePropertiesRelationshipsPage_condition  { get { return "esri_editing_templatePropertiesRelationshipsPage_condition"; } }

            /// <summary>
            /// templatePropertiesAttributesPage_condition requires the Attributes page in the Template Properties pane
            /// to be visible.
            /// </summary>
            public static string esri_editing_templatePropertiesAttributesPage_condition{ get { return "esri_editing_templatePropertiesAttributesPage_condition"; } }

            /// <summary>
            /// templatePropertiesAnnotationPage_condition requires the Annotation page in the Template Properties pane
            /// to be visible.
            /// </summary>
            public static string esri_editing_templatePropertiesAnnotationPage_condition { get { return "esri_editing_templatePropertiesAnnotationPage_condition"; } }

            /// <summary>
            /// SelectTopologyToolActive_condtion: the select topology elements tool is active
            /// </summary>
            public static string esri_editing_SelectTopologyToolActive_condtion         { get { return "esri_editing_SelectTopologyToolActive_condtion"; } }

            /// <summary>
            /// The returned text is exactly the property name. The host looks conditions up by this
            /// ID, so the string must stay identical to the one the host declares, even where the
            /// spelling looks odd.
            /// </summary>
            public static string esri_editing_tableOpenCondition                        { get { return "esri_editing_tableOpenCondition"; } }

            /// <summary>
            /// This is a property, not a const, so it cannot appear in attribute arguments or
            /// switch case labels. Compare against it with an ordinary equality test instead.
            /// </summary>
            public static string esri_editing_tables_spatialCondition                   { get { return "esri_editing_tables_spatialCondition"; } }

            /// <summary>
            /// Condition to control checking rows in a Table
            /// </summary>
            /// &lt;value&gt;esri_editing_tables_selectedRowsCondition&lt;/value&gt;
            public static string esri_editing_tables_selectedRowsCondition              { get { return "esri_editing_tables_selectedRowsCondition"; } }

            /// <summary>
            /// The value is a string literal, which the runtime interns. Every call returns the
            /// same instance, so both value comparison and reference comparison see it as equal to
            /// another copy of the same literal.
            /// </summary>
            public static string esri_editing_tables_currentRowCondition                { get { return "esri_editing_tables_currentRowCondition"; } }

            /// <summary>
            /// Condition to control displaying the attachments tab in the table pane
            /// </summary>
            public static string esri_editing_tablePane_AttachmentsCondition            { get { return "esri_editing_tablePane_AttachmentsCondition"; } }

            /// <summary>
            /// Condition to control whether the View Related Record and View Relationships buttons are applicable
            /// </summary>
            /// &lt;value&gt;esri_editing_tables_canInteractWithMapViewCondition&lt;/value&gt;
            public static string esri_editing_tables_canInteractWithMapViewCondition    { get { return "esri_editing_tables_canInteractWithMapViewCondition"; } }

            /// <summary>
            /// Condition to control checking in feature layer tables
            /// </summary>
            public static string esri_editing_tables_spatialSelectedRowsCondition       { get { return "esri_editing_tables_spatialSelectedRowsCondition"; } }

            /// <summary>
            /// Condition to control checking in feature layer tables
            /// </summary>
            public static string esri_editing_tables_spatialCurrentRowCondition         { get { return "esri_editing_tables_spatialCurrentRowCondition"; } }

            /// <summary>
            /// Callers read this through a getter instead of an inlined constant. Changing the
            /// literal here therefore reaches dependent assemblies without recompiling them.
            /// </summary>
            public static string esri_editing_tables_canDeleteFieldCondition            { get { return "esri_editing_tables_canDeleteFieldCondition"; } }

            /// <summary>
            /// The ID names only an active field. It says nothing about whether that field is
            /// numeric; the next property covers that check.
            /// </summary>
            public static string esri_editing_tables_activeFieldCondition               { get { return "esri_editing_tables_activeFieldCondition"; } }
                        
            /// <summary>
            /// Condition to determine if active field is numeric.
            /// </summary>
            public static string esri_editing_tablesTablePane_isNumericFieldCondition   { get { return "esri_editing_tablesTablePane_isNumericFieldCondition"; } }
            /// <summary>
            /// Keep the mixed casing of this ID exactly as written. String comparison is ordinal
            /// unless the caller chooses otherwise, so "Rematch" and "rematch" count as different
            /// IDs.
            /// </summary>
            public static string esri_mapping_FeatureLayerRematchAddressesCondition     { get { return "esri_mapping_FeatureLayerRematchAddressesCondition"; } }
            /// <summary>
            /// This is the only ID in this group that ends in "Condition" with a capital C after
            /// "ParcelFabric". Copy it as it stands when wiring commands to it.
            /// </summary>
            public static string esri_editing_HasParcelFabricCondition                  { get { return "esri_editing_HasParcelFabricCondition"; } }



            /// <summary>
            /// Condition that checks whether a selected geoprocessing item is an editing script tool
            /// </summary>
            public static string esri_geoprocessing_EditingScriptToolCondition          { get { return "esri_geoprocessing_EditingScriptToolCondition"; } }
            /// <summary>
            /// The prefix here is "esri_projectItem" rather than "esri_geoprocessing". Group IDs by
            /// their prefix text, not by where they sit in this file.
            /// </summary>
            public static string esri_projectItem_DefaultToolboxSelectedCondition       { get { return "esri_projectItem_DefaultToolboxSelectedCondition"; } }
            /// <summary>
            /// This ID has no "Condition" suffix. Code that filters IDs by that ending will miss
            /// it.
            /// </summary>
            public static string esri_geoprocessing_DataInterop_installed               { get { return "esri_geoprocessing_DataInterop_installed"; } }

            /// <summary>
            /// Condition that checks whether the user is signed into a Portal
            /// </summary>
            public static string esri_geoprocessing_PortalCondition                     { get { return "esri_geoprocessing_PortalCondition"; } }

            /// <summary>
            /// Condition for Layouts command availability
            /// </summary>
            public static string esri_layouts_mapActivatedCondition                     { get { return "esri_layouts_mapActivatedCondition"; } }

            /// <summary>
            /// Commands which require a layout to be open
            /// </summary>
            public static string esri_layouts_condition                                 { get { return "esri_layouts_condition"; } }

            /// <summary>
            /// Commands which require a layout pane to be active
            /// </summary>
            public static string esri_layouts_layoutPaneCondition                       { get { return "esri_layouts_layoutPaneCondition"; } }

            /// <summary>
            /// Commands which require a Map series design pane to be active
            /// </summary>
            public static string esri_layouts_mapSeriesDesignCondition                  { get { return "esri_layouts_mapSeriesDesignCondition"; } }

            /// <summary>
            /// Commands which require a single element or part to be selected
            /// </summary>
            public static string esri_layouts_singleElementSelectedCondition            { get { return "esri_layouts_singleElementSelectedCondition"; } }

            /// <summary>
            /// Commands that require the selected element(s) or part(s)
            /// </summary>
            public static string esri_layouts_selectedElementOrPartsCondition           { get { return "esri_layouts_selectedElementOrPartsCondition"; } }

            /// <summary>
            /// Commands that require the selected element(s)
            /// </summary>
            public static string esri_layouts_selectedElementsCondition                 { get { return "esri_layouts_selectedElementsCondition"; } }

            /// <summary>
            /// Same as esri_layouts_selectedElementsCondition except that it fails if any parts are selected.
            /// </summary>
            public static string esri_layouts_selectedElementsNotPartsCondition         { get { return "esri_layouts_selectedElementsNotPartsCondition"; } }

            /// <summary>
            /// Commands that can group selected element(s)
            /// </summary>
            public static string esri_layouts_canGroupElementsCondition                 { get { return "esri_layouts_canGroupElementsCondition"; } }

            /// <summary>
            /// Commands that require selected group element(s)
            /// </summary>
            public static string esri_layouts_selectedGroupElementsCondition            { get { return "esri_layouts_selectedGroupElementsCondition"; } }

            /// <summary>
            /// Commands that can apply to a map surround
            /// </summary>
            public static string esri_layouts_selectedMapSurroundsCondition             { get { return "esri_layouts_selectedMapSurroundsCondition"; } }

            /// <summary>
            /// Condition to test if the active panel is a north arrow design editor panel.
            /// </summary>
            public static string esri_layouts_northArrowDesignCondition                 { get { return "esri_layouts_northArrowDesignCondition"; } }

            /// <summary>
            /// Condition to test if the active panel is a Meter Reference design editor panel.
            /// </summary>
            public static string esri_layouts_meterReferenceDesignCondition             { get { return "esri_layouts_meterReferenceDesignCondition"; } }

            /// <summary>
            /// Unlike its neighbours, this design-panel ID has no summary. Its name follows the
            /// same "DesignCondition" pattern as the north arrow and map frame entries.
            /// </summary>
            public static string esri_layouts_scaleBarDesignCondition                   { get { return "esri_layouts_scaleBarDesignCondition"; } }

            /// <summary>
            /// Condition to test if the active panel is a map frame surround design editor panel.
            /// </summary>
            public static string esri_layouts_mapFrameDesignCondition                   { get { return "esri_layouts_mapFrameDesignCondition"; } }

            /// <summary>
            /// Condition to test if the active panel is a multimap frame final map surround design editor panel.
            /// </summary>
            public static string esri_layouts_multiMapSurroundDesignCondition           { get { return "esri_layouts_multiMapSurroundDesignCondition"; } }

            /// <summary>
            /// Conditions are met when selected element is a point element
            /// </summary>
            public static string esri_layouts_pointGroupCondition                       { get { return "esri_layouts_pointGroupCondition"; } }

            /// <summary>
            /// Conditions are met when selected element is a line element
            /// </summary>
            public static string esri_layouts_lineGroupCondition                        { get { return "esri_layouts_lineGroupCondition"; } }

            /// <summary>
            /// Conditions are met when selected element is a polygon element
            /// </summary>
            public static string esri_layouts_polygonGroupCondition                     { get { return "esri_layouts_polygonGroupCondition"; } }

            /// <summary>
            /// Condition to test if the active panel has a selected element that has sub-element tabs.
            /// </summary>
            public static string esri_layouts_subElementGroupCondition                  { get { return "esri_layouts_subElementGroupCondition"; } }

            /// <summary>
            /// Condition to test if the active panel has the background group displayed.
            /// </summary>
            public static string esri_layouts_backgroundGroupCondition                  { get { return "esri_layouts_backgroundGroupCondition"; } }

            /// <summary>
            /// This sits between the background and shadow group IDs and follows the same
            /// "GroupCondition" naming. It is documented nowhere else in this class.
            /// </summary>
            public static string esri_layouts_borderGroupCondition                      { get { return "esri_layouts_borderGroupCondition"; } }

            /// <summary>
            /// Condition to test if the active panel has the shadow group displayed.
            /// </summary>
            public static string esri_layouts_shadowGroupCondition                      { get { return "esri_layouts_shadowGroupCondition"; } }

            /// <summary>
            ///Enables buttons if the selected layer is not a sybtype value layer
            /// </summary>
            public static string esri_mapping_SubtypeValueLayerNotSelectedCondition { get { return "esri_mapping_SubtypeValueLayerNotSelectedCondition"; } }

            /// <summary>
            /// "Wfs" keeps this exact casing inside the ID. The WMS and WMTS entries further down
            /// use capitals, so the two styles cannot be lined up by case-insensitive pattern
            /// alone.
            /// </summary>
            public static string esri_mapping_WfsLayerSelectedCondition { get { return "esri_mapping_WfsLayerSelectedCondition"; } }

            /// <summary>
            ///Enables buttons if the selected layer is not a subtype value layer or stream service
            /// </summary>
            public static string esri_mapping_SubtypeValueLayerAndStreamServiceNotSelectedCondition { get { return "esri_mapping_SubtypeValueLayerAndStreamServiceNotSelectedCondition"; } }

            /// <summary>
            /// This ID and the next one differ only in their wording. One asks that a subtype group
            /// layer is selected; the other asks that parent and child are not both selected.
            /// </summary>
            public static string esri_mapping_subtypeGroupLayerSelectedCondition { get { return "esri_mapping_subtypeGroupLayerSelectedCondition"; } }

            /// <summary>
            /// A command wanting both rules must list both IDs. Neither string implies the other.
            /// </summary>
            public static string esri_mapping_subtypeGroupLayerParentAndChildNotSelectedCondition { get { return "esri_mapping_subtypeGroupLayerParentAndChildNotSelectedCondition"; } }

            /// <summary>
            /// The lowercase "in" before "ValidGroup" is part of the ID and must be kept exactly.
            /// </summary>
            public static string esri_mapping_inValidGroupLayerSelectedCondition { get { return "esri_mapping_inValidGroupLayerSelectedCondition"; } }

            /// <summary>
            /// The fragment "IAELic" stays as written. Do not expand it when building or comparing
            /// this ID.
            /// </summary>
            public static string esri_mapping_openProjectAndHasIAELicCondition { get { return "esri_mapping_openProjectAndHasIAELicCondition"; } }

            /// <summary>
            /// This is the project-item form of a map condition. The pane-based map conditions
            /// follow below it.
            /// </summary>
            public static string esri_mapping_mapProjectItemCondition                   { get { return "esri_mapping_mapProjectItemCondition"; } }

            /// <summary>
            /// The map pane or layout pane is active or a pane belonging to the map or embedded layout is active..
            /// </summary>
            public static string esri_mapping_mapPaneOrLayoutPane                       { get { return "esri_mapping_mapPaneOrLayoutPane"; } }

            /// <summary>
            /// The ID uses the "esri_mapping" prefix, and "esri_layouts_layoutPaneCondition" exists
            /// separately above. They are distinct strings, and using one in place of the other
            /// refers to a different condition.
            /// </summary>
            public static string esri_mapping_layoutPane                                { get { return "esri_mapping_layoutPane"; } }

            /// <summary>
            /// This is the broad layer-selection ID. The single-layer, feature-layer and
            /// type-specific IDs below narrow it, and each is its own string.
            /// </summary>
            public static string esri_mapping_layerSelectedCondition                    { get { return "esri_mapping_layerSelectedCondition"; } }

            /// <summary>
            /// Condition to control whether the single layer processing tools apply.
            /// This applies to the commands whose tool uses the single layer processing tool context.
            /// </summary>
            public static string esri_mapping_singleLayerSelectedCondition              { get { return "esri_mapping_singleLayerSelectedCondition"; } }

            /// <summary>
            /// This ID covers feature layers in general. The versioned and versionable variants
            /// that follow are separate IDs.
            /// </summary>
            public static string esri_mapping_featureLayerSelectedCondition             { get { return "esri_mapping_featureLayerSelectedCondition"; } }

            /// <summary>
            /// This ID and the next differ only by "Versioned" versus "Versionable", and both end
            /// in "State" rather than "Condition". A one-letter slip selects the other condition.
            /// </summary>
            public static string esri_mapping_featureLayerSelectedIsVersionedState      { get { return "esri_mapping_featureLayerSelectedIsVersionedState"; } }

            /// <summary>
            /// This ID ends in "State". Matching on a "Condition" suffix will not find it.
            /// </summary>
            public static string esri_mapping_featureLayerSelectedIsVersionableState    { get { return "esri_mapping_featureLayerSelectedIsVersionableState"; } }

            /// <summary>
            /// This check is on a map member, not just a layer, as the ID's wording states.
            /// </summary>
            public static string esri_mapping_mapMemberSelectedIsArchiveEnabledCondition { get { return "esri_mapping_mapMemberSelectedIsArchiveEnabledCondition"; } }

            /// <summary>
            /// The data-source versioning IDs from here to the license group are long and differ
            /// only in their tail. Copy them whole rather than retyping them.
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsVersionableCondition  { get { return "esri_mapping_dataSourceSelectedIsVersionableCondition"; } }
            /// <summary>
            /// This ID differs from the change-moment one below only in "Version" versus "Moment".
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsValidForChangeVersionCondition { get { return "esri_mapping_dataSourceSelectedIsValidForChangeVersionCondition"; } }
            /// <summary>
            /// This is the versionable data-source ID with an added "NotFeatureService" clause. It
            /// is a separate string from the shorter one above.
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsVersionableAndNotFeatureServiceCondition { get { return "esri_mapping_dataSourceSelectedIsVersionableAndNotFeatureServiceCondition"; } }
            /// <summary>
            /// This line has wider padding than its neighbours. The padding affects layout only,
            /// not the returned value.
            /// </summary>
            public static string esri_mapping_dataSourceSelectedIsValidForChangeMomentCondition        { get { return "esri_mapping_dataSourceSelectedIsValidForChangeMomentCondition"; } }
            /// <summary>
            /// The "itemSelected" IDs check the selected item rather than the data source. They are
            /// separate from the "dataSourceSelected" IDs above.
            /// </summary>
            public static string esri_mapping_itemSelectedIsVersionableCondition        { get { return "esri_mapping_itemSelectedIsVersionableCondition"; } }
            /// <summary>
            /// This adds a no-edits clause to the previous ID.
            /// </summary>
            public static string esri_mapping_itemSelectedIsVersionableAndNoEditsCondition { get { return "esri_mapping_itemSelectedIsVersionableAndNoEditsCondition"; } }
            /// <summary>
            /// This adds a branch client-server exclusion to the previous ID. Each added clause
            /// yields a new, distinct ID.
            /// </summary>
            public static string esri_mapping_itemSelectedIsVersionableAndNoEditsAndNotBranchClientServerCondition { get { return "esri_mapping_itemSelectedIsVersionableAndNoEditsAndNotBranchClientServerCondition"; } }
            /// <summary>
            /// The license requirement is baked into this ID. No separate license ID needs to be
            /// combined with it for this case.
            /// </summary>
            public static string esri_mapping_hasStandardLicenseAndItemSelectedIsVersionableCondition { get { return "esri_mapping_hasStandardLicenseAndItemSelectedIsVersionableCondition"; } }

            /// <summary>
            /// This data-layer ID is separate from the feature-layer and raster-layer IDs.
            /// </summary>
            public static string esri_mapping_dataLayerSelectedCondition                { get { return "esri_mapping_dataLayerSelectedCondition"; } }

            /// <summary>
            /// This selects a single annotation layer. The "only...AnnotationLayers" ID below is a
            /// different string.
            /// </summary>
            public static string esri_mapping_annotationLayerSelectedCondition          { get { return "esri_mapping_annotationLayerSelectedCondition"; } }

            /// <summary>
            /// "NA" stays as written in both this ID and the next one.
            /// </summary>
            public static string esri_mapping_NALayerSelectedCondition                 { get { return "esri_mapping_NALayerSelectedCondition"; } }
            /// <summary>
            /// This widens the previous ID to include sublayers. The two are distinct, and the
            /// wider one is not a prefix match of the narrower.
            /// </summary>
            public static string esri_mapping_NALayerOrSublayerSelectedCondition        { get { return "esri_mapping_NALayerOrSublayerSelectedCondition"; } }
            /// <summary>
            /// This utility network layer selection ID has no companion "only" form in this class.
            /// </summary>
            public static string esri_mapping_utilityNetworkLayerSelectedCondition      { get { return "esri_mapping_utilityNetworkLayerSelectedCondition"; } }
            /// <summary>
            /// This elevation ID sits among the layer-selection IDs but does not say "Selected".
            /// </summary>
            public static string esri_mapping_showLayerElevationCondition               { get { return "esri_mapping_showLayerElevationCondition"; } }

            /// <summary>
            /// Condition for Layers/data/WMTS in catalog view
            /// </summary>
            public static string esri_mapping_WMTSServiceLayerSelectedCondition         { get { return "esri_mapping_WMTSServiceLayerSelectedCondition"; } }

            /// <summary>
            /// Condition for Layers/data/WMS in catalog view
            /// </summary>
            public static string esri_mapping_WMSServiceLayerSelectedCondition          { get { return "esri_mapping_WMSServiceLayerSelectedCondition"; } }

            /// <summary>
            /// This sublayer ID is distinct from the WMS service-layer ID above.
            /// </summary>
            public static string esri_mapping_WMSSubLayerSelectedCondition              { get { return "esri_mapping_WMSSubLayerSelectedCondition"; } }

            /// <summary>
            /// A negative condition. It is met when the stream service is not selected, which is
            /// the reverse of the "onlyStreamLayers" ID below.
            /// </summary>
            public static string esri_mapping_StreamServiceNotSelectedCondition         { get { return "esri_mapping_StreamServiceNotSelectedCondition"; } }

            /// <summary>
            /// This ID and the next are both negative conditions. The second adds stream service to
            /// the exclusion.
            /// </summary>
            public static string esri_mapping_compositeSublayerNotSelectedCondition     { get { return "esri_mapping_compositeSublayerNotSelectedCondition"; } }
            /// <summary>
            /// This ID combines two exclusions into one string, so a command needs only this ID
            /// rather than both.
            /// </summary>
            public static string esri_mapping_compositeSublayerAndStreamServiceNotSelectedCondition { get { return "esri_mapping_compositeSublayerAndStreamServiceNotSelectedCondition"; } }

            /// <summary>
            /// This ID uses the spelling "ShapeFile" with a capital F, which must be kept.
            /// </summary>
            public static string esri_mapping_isShapeFileSelectedCondition              { get { return "esri_mapping_isShapeFileSelectedCondition"; } }

            /// <summary>
            /// This checks a feature class, while the previous ID checks a shapefile. The two are
            /// separate.
            /// </summary>
            public static string esri_mapping_isFeatureClassSelectedCondition           { get { return "esri_mapping_isFeatureClassSelectedCondition"; } }

            /// <summary>
            /// The index-validity IDs come in layer and table forms. Use the one that matches the
            /// selected item's kind.
            /// </summary>
            public static string esri_mapping_isSelectedFeatureLayerValidForIndexesCondition { get { return "esri_mapping_isSelectedFeatureLayerValidForIndexesCondition"; } }

            /// <summary>
            /// This is the table form of the index check above.
            /// </summary>
            public static string esri_mapping_isSelectedTableValidForIndexesCondition   { get { return "esri_mapping_isSelectedTableValidForIndexesCondition"; } }

            /// <summary>
            /// The remove and copy permissions are separate IDs. Enabling one says nothing about
            /// the other.
            /// </summary>
            public static string esri_mapping_canRemoveSelectedLayersCondition          { get { return "esri_mapping_canRemoveSelectedLayersCondition"; } }

            /// <summary>
            /// This copy ID is independent of the remove ID above.
            /// </summary>
            public static string esri_mapping_canCopySelectedLayersCondition            { get { return "esri_mapping_canCopySelectedLayersCondition"; } }

            /// <summary>
            /// Condition to control whether the diagram layer commands apply
            /// </summary>
            public static string esri_mapping_diagramLayerSelectedCondition             { get { return "esri_mapping_diagramLayerSelectedCondition"; } }

            /// <summary>
            /// Condition for grouping layers
            /// </summary>
            public static string esri_mapping_CanGroupSelectedLayersCondition           { get { return "esri_mapping_CanGroupSelectedLayersCondition"; } }

            /// <summary>
            /// Checks whether a group layer can be added
            /// </summary>
            public static string esri_mapping_CanAddGroupLayerCondition                 { get { return "esri_mapping_CanAddGroupLayerCondition"; } }

            /// <summary>
            /// Condition for ungrouping layer
            /// </summary>
            public static string esri_mapping_canUngroupLayerSelectedCondition          { get { return "esri_mapping_canUngroupLayerSelectedCondition"; } }

            /// <summary>
            /// Condition for when multiple layers are selected
            /// </summary>
            public static string esri_mapping_multipleLayersSelectedCondition           { get { return "esri_mapping_multipleLayersSelectedCondition"; } }

            /// <summary>
            /// Condition for when a standalone table is selected
            /// </summary>
            public static string esri_mapping_standaloneTableSelectedCondition          { get { return "esri_mapping_standaloneTableSelectedCondition"; } }

            /// <summary>
            /// Condition for when all selected tables have object id fields
            /// </summary>
            public static string esri_mapping_allOidTablesSelectedCondition             { get { return "esri_mapping_allOidTablesSelectedCondition"; } }

            /// <summary>
            /// Condition for when a single standalone table is selected
            /// </summary>
            public static string esri_mapping_singleStandaloneTableSelectedCondition    { get { return "esri_mapping_singleStandaloneTableSelectedCondition"; } }

            /// <summary>
            /// The video IDs mirror the standalone table pair: any selection versus a single one.
            /// </summary>
            public static string esri_mapping_standaloneVideoSelectedCondition          { get { return "esri_mapping_standaloneVideoSelectedCondition"; } }
            /// <summary>
            /// This is the single-item form of the previous ID.
            /// </summary>
            public static string esri_mapping_singleStandaloneVideoSelectedCondition    { get { return "esri_mapping_singleStandaloneVideoSelectedCondition"; } }

            /// <summary>
            /// Condition for singualr selection
            /// </summary>
            public static string esri_mapping_singleMapMemberSelectedCondition          { get { return "esri_mapping_singleMapMemberSelectedCondition"; } }

            /// <summary>
            /// This is a legend class selection, distinct from the label class ID further down.
            /// </summary>
            public static string esri_mapping_legendClassSelectedCondition              { get { return "esri_mapping_legendClassSelectedCondition"; } }

            /// <summary>
            /// Conditions for map selection
            /// </summary>
            public static string esri_mapping_mapSelectedCondition                      { get { return "esri_mapping_mapSelectedCondition"; } }

            /// <summary>
            /// The Active map view is 2D.
            /// </summary>
            public static string esri_mapping_mapViewingMode2DCondition                 { get { return "esri_mapping_mapViewingMode2DCondition"; } }

            /// <summary>
            /// The Active map view is 3D and is in Perspective mode.
            /// </summary>
            public static string esri_mapping_mapViewingMode3DPerspectiveCondition      { get { return "esri_mapping_mapViewingMode3DPerspectiveCondition"; } }

            /// <summary>
            /// The Active map view is 3D and is in Globe mode.
            /// </summary>
            public static string esri_mapping_mapViewingMode3DGlobeCondition            { get { return "esri_mapping_mapViewingMode3DGlobeCondition"; } }

            /// <summary>
            /// The Active map view is 3D Perspective or 3D Globe.
            /// </summary>
            public static string esri_mapping_ViewingMode3DCondition                    { get { return "esri_mapping_ViewingMode3DCondition"; } }

            /// <summary>
            /// Symbol Edit
            /// </summary>
            public static string esri_mapping_SymbologyPaneVisibleCondition            { get { return "esri_mapping_SymbologyPaneVisibleCondition"; } }

            /// <summary>
            /// Label Edit
            /// </summary>
            public static string esri_mapping_LabelingPaneVisibleCondition              { get { return "esri_mapping_LabelingPaneVisibleCondition"; } }

            /// <summary>
            /// Condition for commands that are separate from or are not mapping features
            /// and should not have any relationship with mapping specific policy
            /// </summary>
            public static string esri_mapping_disabledCondition                         { get { return "esri_mapping_disabledCondition"; } }
            /// <summary>
            /// The map and basemap conversion IDs are separate strings.
            /// </summary>
            public static string esri_mapping_MapConvertCondition                       { get { return "esri_mapping_MapConvertCondition"; } }

            /// <summary>
            /// This basemap convert ID is separate from the two gallery IDs that follow.
            /// </summary>
            public static string esri_mapping_BasemapConvertCondition                   { get { return "esri_mapping_BasemapConvertCondition"; } }
            /// <summary>
            /// The gallery and preview gallery IDs differ only by the "Preview" prefix.
            /// </summary>
            public static string esri_mapping_BasemapGalleryCondition                   { get { return "esri_mapping_BasemapGalleryCondition"; } }
            /// <summary>
            /// This is the preview form of the gallery ID.
            /// </summary>
            public static string esri_mapping_PreviewBasemapGalleryCondition            { get { return "esri_mapping_PreviewBasemapGalleryCondition"; } }

            /// <summary>
            /// The fieldsView IDs follow one scheme: hasEdits, selected, copied, cut, delete, undo,
            /// redo. The subtypes and domains views reuse parts of it.
            /// </summary>
            public static string esri_mapping_fieldsView_hasEditsCondition              { get { return "esri_mapping_fieldsView_hasEditsCondition"; } }
            /// <summary>
            /// Some fieldsView IDs omit the "Condition" suffix, and this is one of them.
            /// </summary>
            public static string esri_mapping_fieldsView_canAdd                         { get { return "esri_mapping_fieldsView_canAdd"; } }
            /// <summary>
            /// This ID has no "Condition" suffix.
            /// </summary>
            public static string esri_mapping_fieldsView_canOpenSubtypes                { get { return "esri_mapping_fieldsView_canOpenSubtypes"; } }
            /// <summary>
            /// This ID has no "Condition" suffix.
            /// </summary>
            public static string esri_mapping_fieldsView_canOpenDomains                 { get { return "esri_mapping_fieldsView_canOpenDomains"; } }
            /// <summary>
            /// The fieldsView IDs from here to redo end in "Condition".
            /// </summary>
            public static string esri_mapping_fieldsView_selectedCondition              { get { return "esri_mapping_fieldsView_selectedCondition"; } }
            /// <summary>
            /// This copy-state ID belongs to the fields view only.
            /// </summary>
            public static string esri_mapping_fieldsView_copiedCondition                { get { return "esri_mapping_fieldsView_copiedCondition"; } }
            /// <summary>
            /// This cut-state ID belongs to the fields view only.
            /// </summary>
            public static string esri_mapping_fieldsView_cutCondition                   { get { return "esri_mapping_fieldsView_cutCondition"; } }
            /// <summary>
            /// This delete-state ID belongs to the fields view only.
            /// </summary>
            public static string esri_mapping_fieldsView_deleteCondition                { get { return "esri_mapping_fieldsView_deleteCondition"; } }
            /// <summary>
            /// This undo ID belongs to the fields view only; the subtypes view has its own.
            /// </summary>
            public static string esri_mapping_fieldsView_undoCondition                  { get { return "esri_mapping_fieldsView_undoCondition"; } }
            /// <summary>
            /// This redo ID belongs to the fields view only; the subtypes view has its own.
            /// </summary>
            public static string esri_mapping_fieldsView_redoCondition                  { get { return "esri_mapping_fieldsView_redoCondition"; } }
            /// <summary>
            /// This ID uses the "esri_subtypes" prefix rather than "esri_mapping", even though it
            /// sits among the view IDs.
            /// </summary>
            public static string esri_subtypes_canManageCondition                       { get { return "esri_subtypes_canManageCondition"; } }

            /// <summary>
            /// The subtypes view repeats the fields-view scheme, including undo and redo.
            /// </summary>
            public static string esri_mapping_subtypesView_hasEditsCondition            { get { return "esri_mapping_subtypesView_hasEditsCondition"; } }
            /// <summary>
            /// This selection ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_selectedCondition            { get { return "esri_mapping_subtypesView_selectedCondition"; } }
            /// <summary>
            /// This copy-state ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_copiedCondition              { get { return "esri_mapping_subtypesView_copiedCondition"; } }
            /// <summary>
            /// This cut-state ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_cutCondition                 { get { return "esri_mapping_subtypesView_cutCondition"; } }
            /// <summary>
            /// This delete-state ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_deleteCondition              { get { return "esri_mapping_subtypesView_deleteCondition"; } }
            /// <summary>
            /// This undo ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_undoCondition                { get { return "esri_mapping_subtypesView_undoCondition"; } }
            /// <summary>
            /// This redo ID belongs to the subtypes view.
            /// </summary>
            public static string esri_mapping_subtypesView_redoCondition                { get { return "esri_mapping_subtypesView_redoCondition"; } }

            /// <summary>
            /// The domains view has selected, copied, cut and delete IDs but no undo or redo IDs in
            /// this class. Its hasEdits ID appears further down.
            /// </summary>
            public static string esri_mapping_domainsView_selectedCondition             { get { return "esri_mapping_domainsView_selectedCondition"; } }
            /// <summary>
            /// This copy-state ID belongs to the domains view.
            /// </summary>
            public static string esri_mapping_domainsView_copiedCondition               { get { return "esri_mapping_domainsView_copiedCondition"; } }
            /// <summary>
            /// This cut-state ID belongs to the domains view.
            /// </summary>
            public static string esri_mapping_domainsView_cutCondition                  { get { return "esri_mapping_domainsView_cutCondition"; } }
            /// <summary>
            /// This delete-state ID belongs to the domains view.
            /// </summary>
            public static string esri_mapping_domainsView_deleteCondition               { get { return "esri_mapping_domainsView_deleteCondition"; } }

            /// <summary>
            /// These three design-view IDs have no "Condition" suffix. The subtypes and domains
            /// forms extend this base name.
            /// </summary>
            public static string esri_mapping_selectionSupportsDesignView               { get { return "esri_mapping_selectionSupportsDesignView"; } }
            /// <summary>
            /// This is the subtypes form of the design-view ID.
            /// </summary>
            public static string esri_mapping_selectionSupportsDesignViewSubtypes       { get { return "esri_mapping_selectionSupportsDesignViewSubtypes"; } }
            /// <summary>
            /// This is the domains form of the design-view ID.
            /// </summary>
            public static string esri_mapping_selectionSupportsDesignViewDomains        { get { return "esri_mapping_selectionSupportsDesignViewDomains"; } }



            /// <summary>
            /// This is the domains view edit-state ID. It is listed apart from its other domains
            /// view IDs.
            /// </summary>
            public static string esri_mapping_domainsView_hasEditsCondition             { get { return "esri_mapping_domainsView_hasEditsCondition"; } }

            /// <summary>
            /// This versions view edit-state ID is separate from the license-combined one below.
            /// </summary>
            public static string esri_mapping_versionsView_hasEditsCondition            { get { return "esri_mapping_versionsView_hasEditsCondition"; } }

            /// <summary>
            /// Condition checks for a versions view which has current selection, not where commands should be if check box
            /// in a versions view is checked.  For example, 'reconcile' is junk w/o a selection.  'post' is ok if
            /// current selection (reconcile, post) or no selection (leaf node post) but via COM there is not such thing
            /// as a 'no selection' so always test this condition which allows for checked or selected logic in the command
            /// </summary>
            public static string esri_mapping_versionsView_hasSelectionCondition        { get { return "esri_mapping_versionsView_hasSelectionCondition"; } }
            /// <summary>
            /// The versions view action IDs are separate. Add-new-and-reconcile,
            /// reconcile-and-post, and delete each need their own ID.
            /// </summary>
            public static string esri_mapping_versionsView_canAddNewAndReconcileCondition { get { return "esri_mapping_versionsView_canAddNewAndReconcileCondition"; } }
            /// <summary>
            /// This is the reconcile-and-post ID for the versions view.
            /// </summary>
            public static string esri_mapping_versionsView_canReconcileAndPostCondition { get { return "esri_mapping_versionsView_canReconcileAndPostCondition"; } }
            /// <summary>
            /// This is separate from "esri_versionManager_canDeleteVersion" at the end of the
            /// class, which uses a different prefix.
            /// </summary>
            public static string esri_mapping_versionsView_canDeleteCondition           { get { return "esri_mapping_versionsView_canDeleteCondition"; } }

            /// <summary>
            /// Conditions for pane selection
            /// </summary>
            public static string esri_mapping_pane_core                                 { get { return "esri_mapping_pane_core"; } }
            /// <summary>
            /// This ID and the next are exact opposites by name. Keep both in sync when wiring
            /// commands.
            /// </summary>
            public static string esri_mapping_stereoMapViewPane                         { get { return "esri_mapping_stereoMapViewPane"; } }
            /// <summary>
            /// This is the negated form of the stereo map view pane ID.
            /// </summary>
            public static string esri_mapping_notStereoMapViewPane                      { get { return "esri_mapping_notStereoMapViewPane"; } }
            /// <summary>
            /// This is the map-or-design pane ID, distinct from the map-or-edit pane ID below.
            /// </summary>
            public static string esri_mapping_mapOrDesignViewPanes                      { get { return "esri_mapping_mapOrDesignViewPanes"; } }
            /// <summary>
            /// This table-in-contents ID belongs with the pane IDs in this class.
            /// </summary>
            public static string esri_mapping_tocTableCondition                         { get { return "esri_mapping_tocTableCondition"; } }

            /// <summary>
            /// Condition values for enabling a pane.With the active pane being a map it must also be a map pane
            /// or polylayout pane or parcel layout pane or pane belonging to a polylayout or parcel layout.
            /// </summary>
            public static string esri_mapping_mapOrEditViewPanes                        { get { return "esri_mapping_mapOrEditViewPanes"; } }

            /// <summary>
            /// The license prefix marks IDs that combine a license check with a data state.
            /// </summary>
            public static string esri_license_hasStandardLicenseAndVersionsHaveEditsCondition { get { return "esri_license_hasStandardLicenseAndVersionsHaveEditsCondition"; } }
            /// <summary>
            /// This ID is an "or": the standard license or a file geodatabase source satisfies it,
            /// by its name.
            /// </summary>
            public static string esri_license_hasStandardLicenseOrDatasourceIsFileGDBCondition { get { return "esri_license_hasStandardLicenseOrDatasourceIsFileGDBCondition"; } }

            /// <summary>
            /// Controls whether the single feature layer processing tools apply.
            /// </summary>
            public static string esri_mapping_singleFeatureLayerSelectedCondition        { get { return "esri_mapping_singleFeatureLayerSelectedCondition"; } }
            /// <summary>
            /// This narrows the single feature layer ID to a basic feature layer.
            /// </summary>
            public static string esri_mapping_singleBasicFeatureLayerSelectedCondition   { get { return "esri_mapping_singleBasicFeatureLayerSelectedCondition"; } }
            /// <summary>
            /// This single-layer ID is about editing eligibility rather than layer type.
            /// </summary>
            public static string esri_mapping_singleEditingEligibleLayerSelectedCondition { get { return "esri_mapping_singleEditingEligibleLayerSelectedCondition"; } }
            /// <summary>
            /// This single-layer ID requires the selected feature layer to be versioned.
            /// </summary>
            public static string esri_mapping_singleFeatureLayerVersionedSelectedCondition { get { return "esri_mapping_singleFeatureLayerVersionedSelectedCondition"; } }
            /// <summary>
            /// This ID covers layers that support a query definition and is not tied to one layer
            /// type.
            /// </summary>
            public static string esri_mapping_queryDefSupportedLayersSelectedCondition { get { return "esri_mapping_queryDefSupportedLayersSelectedCondition"; } }
            /// <summary>
            /// This ID covers layers that support selection.
            /// </summary>
            public static string esri_mapping_selectionSupportedLayersSelectedCondition { get { return "esri_mapping_selectionSupportedLayersSelectedCondition"; } }

            /// <summary>
            /// The paste-into-map and paste-into-group IDs are separate targets.
            /// </summary>
            public static string esri_mapping_pasteLayersIntoMapCondition               { get { return "esri_mapping_pasteLayersIntoMapCondition"; } }

            /// <summary>
            /// This is the group-layer paste target.
            /// </summary>
            public static string esri_mapping_pasteLayersIntoGroupCondition             { get { return "esri_mapping_pasteLayersIntoGroupCondition"; } }

            /// <summary>
            /// The symbology, drawing and swipe enable IDs are independent.
            /// </summary>
            public static string esri_mapping_EnableSymbologyCondition                  { get { return "esri_mapping_EnableSymbologyCondition"; } }

            /// <summary>
            /// This drawing enable ID stands on its own.
            /// </summary>
            public static string esri_mapping_EnableDrawingCondition                    { get { return "esri_mapping_EnableDrawingCondition"; } }

            /// <summary>
            /// This swipe enable ID stands on its own.
            /// </summary>
            public static string esri_mapping_EnableSwipeCondition                      { get { return "esri_mapping_EnableSwipeCondition"; } }

            /// <summary>
            /// An "only" ID requires the whole selection to be of this kind, as its name states.
            /// </summary>
            public static string esri_mapping_onlyStreamLayersSelectedCondition         { get { return "esri_mapping_onlyStreamLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use the transparency command.
            /// </summary>
            public static string esri_mapping_onlyFeatureLayersSelectedCondition        { get { return "esri_mapping_onlyFeatureLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use the symbology command.
            /// </summary>
            public static string esri_mapping_onlyCadLayerSelectedCondition             { get { return "esri_mapping_onlyCadLayerSelectedCondition"; } }

            /// <summary>
            /// Condition to control when an operation may use layer labeling command.
            /// </summary>
            public static string esri_mapping_labeledLayerSelectedCondition             { get { return "esri_mapping_labeledLayerSelectedCondition"; } }

            /// <summary>
            /// Condition to control when an operation may use the label class command.
            /// </summary>
            public static string esri_mapping_singleLabelClassSelectedCondition         { get { return "esri_mapping_singleLabelClassSelectedCondition"; } }

            /// <summary>
            /// Condition to control when an operation may use the labeling command in a 2D/Flat mode.
            /// </summary>
            public static string esri_mapping_FeatureLayerIn2DMapCondition { get { return "esri_mapping_FeatureLayerIn2DMapCondition"; } }

            /// <summary>
            /// Condition to control when an operation may use the labeling command and edit labels command in a 2D/Flat mode.
            /// </summary>
            public static string esri_mapping_labeledLayer2DCondition                   { get { return "esri_mapping_labeledLayer2DCondition"; } }

            /// <summary>
            /// Controls when an operation uses the export feature layer/annotation command.
            /// </summary>
            public static string esri_mapping_onlyAnnotationLayersSelectedCondition     { get { return "esri_mapping_onlyAnnotationLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation uses the export feature layer/dimenstion command.
            /// </summary>
            public static string esri_mapping_onlyDimensionLayersSelectedCondition      { get { return "esri_mapping_onlyDimensionLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation uses the selection cursor mode.
            /// </summary>
            public static string esri_mapping_only3DFeatureLayersSelectedCondition      { get { return "esri_mapping_only3DFeatureLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation uses the selection cursor mode.
            /// </summary>
            public static string esri_mapping_only2DFeatureLayersSelectedCondition      { get { return "esri_mapping_only2DFeatureLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation uses the selection cursor mode when pane is in 3D mode.
            /// </summary>
            public static string esri_mapping_onlyFeatureLayersSelectedOn3DViewCondition { get { return "esri_mapping_onlyFeatureLayersSelectedOn3DViewCondition"; } }

            /// <summary>
            /// Controls when operation applies for Face Culling
            /// </summary>
            public static string esri_mapping_FaceCullingCondition                      { get { return "esri_mapping_FaceCullingCondition"; } }

            /// <summary>
            /// Controls when operation applies for Lighting
            /// </summary>
            public static string esri_mapping_LightingCondition                         { get { return "esri_mapping_LightingCondition"; } }

            /// <summary>
            /// Controls when an operation may use the table join command.
            /// </summary>
            public static string esri_mapping_onlyTableLayersSelectedCondition          { get { return "esri_mapping_onlyTableLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use layer extrusion command.
            /// </summary>
            /// &lt;value&gt;esri_mapping_layerExtrusionCondition&lt;/value&gt;
            public static string esri_mapping_layerExtrusionCondition                   { get { return "esri_mapping_layerExtrusionCondition"; } }

            /// <summary>
            /// Controls when an operation may use NetCDF specific functionalities.
            /// </summary>
            public static string esri_mapping_netcdfStandardDataSourceSelectedCondition { get { return "esri_mapping_netcdfStandardDataSourceSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use NetCDF specific functionalities.
            /// </summary>
            public static string esri_mapping_netcdfRasterDataSourceSelectedCondition   { get { return "esri_mapping_netcdfRasterDataSourceSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use image service or mosaic dataset layer specific functionalities.
            /// </summary>
            public static string esri_mapping_onlyImageServiceLayersSelectedCondition   { get { return "esri_mapping_onlyImageServiceLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use image service layer specific functionalities.
            /// </summary>
            public static string esri_mapping_imageServiceLayerSelectedCondition        { get { return "esri_mapping_imageServiceLayerSelectedCondition"; } }

            /// <summary>
            /// This ID names both image service and mosaic layers in one string.
            /// </summary>
            public static string esri_mapping_imageServiceAndMosaicLayerSelectedCondition { get { return "esri_mapping_imageServiceAndMosaicLayerSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use image service layers with table joins data summary.
            /// </summary>
            public static string esri_mapping_imageServiceLayerWithTableSelectedCondition  { get { return "esri_mapping_imageServiceLayerWithTableSelectedCondition"; } }

            /// <summary>
            /// Controls when a map has a dynamic image service layer with table joins.
            /// </summary>
            public static string esri_mapping_dynamicImageServiceLayerWithTableSelectedCondition { get { return "esri_mapping_dynamicImageServiceLayerWithTableSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use mosaic dataset layer specific functionalities.
            /// </summary>
            public static string esri_mapping_onlyMosaicLayersSelectedCondition         { get { return "esri_mapping_onlyMosaicLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use mosaic dataset image sublayer specific functionalities.
            /// </summary>
            public static string esri_mapping_onlyMosaicImageSubLayersSelectedCondition { get { return "esri_mapping_onlyMosaicImageSubLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use mosaic dataset image sublayer specific functionalities. Does not include srs landsat layers.
            /// </summary>
            public static string esri_mapping_mosaicImageSubLayerSelectedCondition     { get { return "esri_mapping_mosaicImageSubLayerSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use all kind of raster layer and service specific functionalities.
            /// </summary>
            public static string esri_mapping_allRasterLayersSelectedCondition          { get { return "esri_mapping_allRasterLayersSelectedCondition"; } }

            /// <summary>
            /// This "only raster" ID is distinct from the "allRaster" ID above.
            /// </summary>
            public static string esri_mapping_onlyRasterLayersSelectedCondition         { get { return "esri_mapping_onlyRasterLayersSelectedCondition"; } }
            /// <summary>
            /// This raster symbology pane ID is separate from the general symbology pane ID.
            /// </summary>
            public static string esri_mapping_RasterSymbologyPaneVisibleCondition       { get { return "esri_mapping_RasterSymbologyPaneVisibleCondition"; } }
            /// <summary>
            /// This checks for a sensor model on the raster.
            /// </summary>
            public static string esri_mapping_RasterHasSensorModelCondition             { get { return "esri_mapping_RasterHasSensorModelCondition"; } }

            /// <summary>
            /// Controls when an operation may download imagery data.
            /// </summary>
            public static string esri_mapping_imageServiceLayerDownloadEnabledCondition { get { return "esri_mapping_imageServiceLayerDownloadEnabledCondition"; } }

            /// <summary>
            /// This stretch-type ID applies to raster layers.
            /// </summary>
            public static string esri_mapping_rasterLayerStretchTypeApplicableCondition { get { return "esri_mapping_rasterLayerStretchTypeApplicableCondition"; } }

            /// <summary>
            /// Controls when an operation may apply to a raster layer band combination
            /// </summary>
            public static string esri_mapping_rasterLayerBandCombinationApplicableCondition { get { return "esri_mapping_rasterLayerBandCombinationApplicableCondition"; } }

            /// <summary>
            /// Controls when an operation may use Mixed Layers.
            /// </summary>
            public static string esri_mapping_mixedLayersSelectedCondition              { get { return "esri_mapping_mixedLayersSelectedCondition"; } }

            /// <summary>
            /// Controls when an operation may use KML layers.
            /// </summary>
            public static string esri_mapping_kmlLayersSelectedCondition                { get { return "esri_mapping_kmlLayersSelectedCondition"; } }
            /// <summary>
            /// This vector tile selection ID has no summary, unlike the KML entry above it.
            /// </summary>
            public static string esri_mapping_vectorTileLayersSelectedCondition         { get { return "esri_mapping_vectorTileLayersSelectedCondition"; } }
            /// <summary>
            /// This ID checks that the selected layers carry symbology.
            /// </summary>
            public static string esri_mapping_LayersWithSymbologySelectedCondition      { get { return "esri_mapping_LayersWithSymbologySelectedCondition"; } }

            /// <summary>
            /// This uses the "esri_versionManager" prefix and has no "Condition" suffix.
            /// </summary>
            public static string esri_versionManager_canDeleteVersion                   { get { return "esri_versionManager_canDeleteVersion"; } }

            /// <summary>
            /// This is the active map view's feature-selection state, not the contents pane
            /// selection.
            /// </summary>
            public static string esri_mapping_activeMapView_hasFeatureSelectionCondition { get { return "esri_mapping_activeMapView_hasFeatureSelectionCondition"; } }
        }

    }
}
