namespace ArcGIS.Desktop.Framework
{
    using System.Diagnostics;

    /// <summary>
    /// Kept out of the debugger's step-through, as generated lookup code.
    /// </summary>
    public static partial class DAML
    {
        /// <summary>
        /// Each property returns its own name as the DAML id of a built-in tool; the string must
        /// match the id exactly or activation finds nothing.
        /// </summary>
        public static partial class Tool
        {
            /// <summary>
            /// 'Editing_GridSetOrigin'
            /// </summary>
            public static string esri_editing_GridSetOrigin { get { return "esri_editing_GridSetOrigin"; } }

            /// <summary>
            /// Sets the grid rotation to a specific angle in map units.
            /// </summary>
            public static string esri_editing_GridSetRotation { get { return "esri_editing_GridSetRotation"; } }

            /// <summary>
            /// Sets the grid rotation and origin to different values altogether.
            /// </summary>
            public static string esri_editing_GridSetOriginAndRotation { get { return "esri_editing_GridSetOriginAndRotation"; } }

            /// <summary>
            /// 'Navigate'
            /// </summary>
            public static string esri_layouts_pageNavigateTool { get { return "esri_layouts_pageNavigateTool"; } }

            /// <summary>
            /// 'Pan'
            /// </summary>
            public static string esri_layouts_pagePanTool { get { return "esri_layouts_pagePanTool"; } }

            /// <summary>
            /// 'Select By Rectangle'
            /// </summary>
            public static string esri_layouts_selectByRectangleTool { get { return "esri_layouts_selectByRectangleTool"; } }

            /// <summary>
            /// 'Select By Polygon'
            /// </summary>
            public static string esri_layouts_selectByPolygonTool { get { return "esri_layouts_selectByPolygonTool"; } }

            /// <summary>
            /// 'Select By Lasso'
            /// </summary>
            public static string esri_layouts_selectByLassoTool { get { return "esri_layouts_selectByLassoTool"; } }

            /// <summary>
            /// 'Select By Circle'
            /// </summary>
            public static string esri_layouts_selectByCircleTool { get { return "esri_layouts_selectByCircleTool"; } }

            /// <summary>
            /// 'Select By Line'
            /// </summary>
            public static string esri_layouts_selectByLineTool { get { return "esri_layouts_selectByLineTool"; } }

            /// <summary>
            /// 'Text Edit'
            /// </summary>
            public static string esri_layouts_inlineEditTool { get { return "esri_layouts_inlineEditTool"; } }

            /// <summary>
            /// 'Point'
            /// </summary>
            public static string esri_layouts_newPointTool { get { return "esri_layouts_newPointTool"; } }

            /// <summary>
            /// 'Line'
            /// </summary>
            public static string esri_layouts_newLineTool { get { return "esri_layouts_newLineTool"; } }

            /// <summary>
            /// 'Bezier Curve'
            /// </summary>
            public static string esri_layouts_newBezierCurveTool { get { return "esri_layouts_newBezierCurveTool"; } }

            /// <summary>
            /// 'Open Lasso'
            /// </summary>
            public static string esri_layouts_newOpenLassoTool { get { return "esri_layouts_newOpenLassoTool"; } }

            /// <summary>
            /// 'Rectangle'
            /// </summary>
            public static string esri_layouts_newRectangleTool { get { return "esri_layouts_newRectangleTool"; } }

            /// <summary>
            /// 'Polygon'
            /// </summary>
            public static string esri_layouts_newPolygonTool { get { return "esri_layouts_newPolygonTool"; } }

            /// <summary>
            /// 'Lasso'
            /// </summary>
            public static string esri_layouts_newLassoTool { get { return "esri_layouts_newLassoTool"; } }

            /// <summary>
            /// 'Circle'
            /// </summary>
            public static string esri_layouts_newCircleTool { get { return "esri_layouts_newCircleTool"; } }

            /// <summary>
            /// 'Ellipse'
            /// </summary>
            public static string esri_layouts_newEllipseTool { get { return "esri_layouts_newEllipseTool"; } }

            /// <summary>
            /// 'Point Text'
            /// </summary>
            public static string esri_layouts_newPointTextTool { get { return "esri_layouts_newPointTextTool"; } }

            /// <summary>
            /// 'Picture'
            /// </summary>
            public static string esri_layouts_newPictureTool { get { return "esri_layouts_newPictureTool"; } }

            /// <summary>
            /// 'Curved Text'
            /// </summary>
            public static string esri_layouts_newSplinedTextTool { get { return "esri_layouts_newSplinedTextTool"; } }

            /// <summary>
            /// insert dynamic text
            /// </summary>
            public static string esri_layouts_newDynamicTextTool { get { return "esri_layouts_newDynamicTextTool"; } }

            /// <summary>
            /// 'Rectangle'
            /// </summary>
            public static string esri_layouts_newRectangleParagraphTool { get { return "esri_layouts_newRectangleParagraphTool"; } }

            /// <summary>
            /// 'Polygon'
            /// </summary>
            public static string esri_layouts_newPolygonParagraphTool { get { return "esri_layouts_newPolygonParagraphTool"; } }

            /// <summary>
            /// 'Circle'
            /// </summary>
            public static string esri_layouts_newCircleParagraphTool { get { return "esri_layouts_newCircleParagraphTool"; } }

            /// <summary>
            /// 'Ellipse'
            /// </summary>
            public static string esri_layouts_newEllipseParagraphTool { get { return "esri_layouts_newEllipseParagraphTool"; } }

            /// <summary>
            /// 'Legend'
            /// </summary>
            public static string esri_layouts_newLegendTool { get { return "esri_layouts_newLegendTool"; } }

            /// <summary>
            /// 'Table Frame'
            /// </summary>
            public static string esri_layouts_newTableFrameTool { get { return "esri_layouts_newTableFrameTool"; } }

            /// <summary>
            /// 'Rectangle'
            /// </summary>
            public static string esri_layouts_reshapeMapFrameRectangleTool { get { return "esri_layouts_reshapeMapFrameRectangleTool"; } }

            /// <summary>
            /// 'Polygon'
            /// </summary>
            public static string esri_layouts_reshapeMapFramePolygonTool { get { return "esri_layouts_reshapeMapFramePolygonTool"; } }

            /// <summary>
            /// 'Lasso'
            /// </summary>
            public static string esri_layouts_reshapeMapFrameLassoTool { get { return "esri_layouts_reshapeMapFrameLassoTool"; } }

            /// <summary>
            /// 'Ellipse'
            /// </summary>
            public static string esri_layouts_reshapeMapFrameEllipseTool { get { return "esri_layouts_reshapeMapFrameEllipseTool"; } }

            /// <summary>
            /// 'Circle'
            /// </summary>
            public static string esri_layouts_reshapeMapFrameCircleTool { get { return "esri_layouts_reshapeMapFrameCircleTool"; } }

            /// <summary>
            /// 'Explore'
            /// </summary>
            public static string esri_mapping_exploreTool { get { return "esri_mapping_exploreTool"; } }

            /// <summary>
            /// Selects all features in a map that intersect the bounding rectangle of a dragged box.
            /// </summary>
            public static string esri_mapping_selectByRectangleTool { get { return "esri_mapping_selectByRectangleTool"; } }

            /// <summary>
            /// Select by Polygon
            /// </summary>
            public static string esri_mapping_selectByPolygonTool { get { return "esri_mapping_selectByPolygonTool"; } }

            /// <summary>
            /// Select by Lasso
            /// </summary>
            public static string esri_mapping_selectByLassoTool { get { return "esri_mapping_selectByLassoTool"; } }

            /// <summary>
            /// Select by Circle
            /// </summary>
            public static string esri_mapping_selectByCircleTool { get { return "esri_mapping_selectByCircleTool"; } }

            /// <summary>
            /// Select by Line
            /// </summary>
            public static string esri_mapping_selectByLineTool { get { return "esri_mapping_selectByLineTool"; } }

            /// <summary>
            /// Select by Trace
            /// </summary>
            public static string esri_mapping_selectByTraceTool { get { return "esri_mapping_selectByTraceTool"; } }

            /// <summary>
            /// Select by Rectangle
            /// </summary>
            public static string esri_mapping_selectLasPointsByRectangleTool { get { return "esri_mapping_selectLasPointsByRectangleTool"; } }

            /// <summary>
            /// Select las points by Polygon
            /// </summary>
            public static string esri_mapping_selectLasPointsByPolygonTool { get { return "esri_mapping_selectLasPointsByPolygonTool"; } }

            /// <summary>
            /// Select by Lasso
            /// </summary>
            public static string esri_mapping_selectLasPointsByLassoTool { get { return "esri_mapping_selectLasPointsByLassoTool"; } }

            /// <summary>
            /// Select by Circle
            /// </summary>
            public static string esri_mapping_selectLasPointsByCircleTool { get { return "esri_mapping_selectLasPointsByCircleTool"; } }

            /// <summary>
            /// Select by Line
            /// </summary>
            public static string esri_mapping_selectLasPointsByLineTool { get { return "esri_mapping_selectLasPointsByLineTool"; } }

            /// <summary>
            /// Returns the id of the graphical select tool on maps.
            /// </summary>
            public static string esri_mapping_graphicalSelectTool { get { return "esri_mapping_graphicalSelectTool"; } }

            /// <summary>
            /// Returns the id of the distance measuring tool.
            /// </summary>
            public static string esri_mapping_measureDistanceTool { get { return "esri_mapping_measureDistanceTool"; } }

            /// <summary>
            /// Returns the id of the area measuring tool.
            /// </summary>
            public static string esri_mapping_measureAreaTool { get { return "esri_mapping_measureAreaTool"; } }

            /// <summary>
            /// Measure Features
            /// </summary>
            public static string esri_mapping_measureFeaturesTool { get { return "esri_mapping_measureFeaturesTool"; } }

            /// <summary>
            /// Command uses the default tool
            /// </summary>
            public static string esri_mapping_measureVerticalTool { get { return "esri_mapping_measureVerticalTool"; } }

            /// <summary>
            /// Command uses the default tool
            /// </summary>
            public static string esri_mapping_measureTerrainDistanceTool { get { return "esri_mapping_measureTerrainDistanceTool"; } }

            /// <summary>
            /// Exploratory Analysis
            /// </summary>
            public static string esri_mapping_exploratoryAnalysisTool { get { return "esri_mapping_exploratoryAnalysisTool"; } }

            /// <summary>
            /// Returns the id of the interaction tool used with exploratory analysis.
            /// </summary>
            public static string esri_mapping_exploratoryAnalysisInteractionTool { get { return "esri_mapping_exploratoryAnalysisInteractionTool"; } }

            /// <summary>
            /// Returns the id of the viewshed tool.
            /// </summary>
            public static string esri_mapping_viewshedTool { get { return "esri_mapping_viewshedTool"; } }

            /// <summary>
            /// Returns the id of the line of sight tool.
            /// </summary>
            public static string esri_mapping_lineOfSightTool { get { return "esri_mapping_lineOfSightTool"; } }

            /// <summary>
            /// command uses the default tool
            /// </summary>
            public static string esri_mapping_threatDomeTool { get { return "esri_mapping_threatDomeTool"; } }

            /// <summary>
            /// Returns the id of the raster view rotate tool.
            /// </summary>
            public static string esri_mapping_rasterViewRotate { get { return "esri_mapping_rasterViewRotate"; } }

            /// <summary>
            /// Returns the id of the flicker tool; note the upper-case F, which the id needs.
            /// </summary>
            public static string esri_mapping_FlickerTool { get { return "esri_mapping_FlickerTool"; } }

            /// <summary>
            /// Returns the id of the layer swipe tool.
            /// </summary>
            public static string esri_mapping_layerSwipeTool { get { return "esri_mapping_layerSwipeTool"; } }

            /// <summary>
            /// Returns the id of the infographic tool.
            /// </summary>
            public static string esri_mapping_infographicTool { get { return "esri_mapping_infographicTool"; } }
        }

        /// <summary>
        /// Ids of built-in button palettes, returned as their exact names.
        /// </summary>
        public static class Buttonpalette
        {
            /// <summary>
            /// ArcConstructor tool palette
            /// </summary>
            public static string esri_editing_ArcConstructorPalette { get { return "esri_editing_ArcConstructorPalette"; } }

            /// <summary>
            /// Returns the id of the geoprocessing select-by palette.
            /// </summary>
            public static string esri_geoprocessing_selectByPalette { get { return "esri_geoprocessing_selectByPalette"; } }

            /// <summary>
            /// Returns the id of the palette that syncs view extents.
            /// </summary>
            public static string esri_mapping_syncViewExtentPalette { get { return "esri_mapping_syncViewExtentPalette"; } }

            /// <summary>
            /// Returns the id of the animation feedback palette.
            /// </summary>
            public static string esri_mapping_animationFeedbackPalette { get { return "esri_mapping_animationFeedbackPalette"; } }
        }

        /// <summary>
        /// Ids of built-in shortcut tables, returned as their exact names.
        /// </summary>
        public static class Shortcuttable
        {
            /// <summary>
            /// Table View Shortcut
            /// </summary>
            public static string esri_editing_shortcutList_tablePane { get { return "esri_editing_shortcutList_tablePane"; } }

            /// <summary>
            /// Error Inspector Shortcut
            /// </summary>
            public static string esri_editing_shortcutList_topologySource_errorInspector { get { return "esri_editing_shortcutList_topologySource_errorInspector"; } }

            /// <summary>
            /// Sketching Shortcut
            /// </summary>
            public static string esri_editing_shortcutList_SketchLinesAndPolys { get { return "esri_editing_shortcutList_SketchLinesAndPolys"; } }

            /// <summary>
            /// Sketch Circle
            /// </summary>
            public static string esri_editing_shortcutList_SketchCircle { get { return "esri_editing_shortcutList_SketchCircle"; } }

            /// <summary>
            /// Sketch Rectangle
            /// </summary>
            public static string esri_editing_shortcutList_SketchRectangle { get { return "esri_editing_shortcutList_SketchRectangle"; } }

            /// <summary>
            /// Sketch Ellipse
            /// </summary>
            public static string esri_editing_shortcutList_SketchEllipse { get { return "esri_editing_shortcutList_SketchEllipse"; } }

            /// <summary>
            /// Returns the id of the tracing shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_Tracing { get { return "esri_editing_shortcutList_Tracing"; } }

            /// <summary>
            /// Sketch Text
            /// </summary>
            public static string esri_editing_shortcutList_AnnoSketches { get { return "esri_editing_shortcutList_AnnoSketches"; } }

            /// <summary>
            /// Find Next Text
            /// </summary>
            public static string esri_editing_shortcutList_FindTextCycle { get { return "esri_editing_shortcutList_FindTextCycle"; } }

            /// <summary>
            /// Returns the id of the general sketching shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_Sketches { get { return "esri_editing_shortcutList_Sketches"; } }

            /// <summary>
            /// Returns the id of the constant Z plane shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_ConstantZPlane { get { return "esri_editing_shortcutList_ConstantZPlane"; } }

            /// <summary>
            /// Returns the id of the push pull tool shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_PushPullTool { get { return "esri_editing_shortcutList_PushPullTool"; } }

            /// <summary>
            /// Edit Vertices
            /// </summary>
            public static string esri_editing_shortcutList_EditVertices { get { return "esri_editing_shortcutList_EditVertices"; } }

            /// <summary>
            /// Returns the id of the rotate shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_Rotate { get { return "esri_editing_shortcutList_Rotate"; } }

            /// <summary>
            /// Returns the id of the scale shortcut table.
            /// </summary>
            public static string esri_editing_shortcutList_Scale { get { return "esri_editing_shortcutList_Scale"; } }
        }

        /// <summary>
        /// Ids of built-in mini toolbars, returned as their exact names.
        /// </summary>
        public static class Minitoolbar
        {
            /// <summary>
            /// Returns the id of the editing grid mini toolbar.
            /// </summary>
            public static string esri_editing_GridToolbar { get { return "esri_editing_GridToolbar"; } }

            /// <summary>
            /// Mini Toolbar with Segment Sketch tool selected.
            /// </summary>
            public static string esri_editing_SegmentSketchContextToolbar { get { return "esri_editing_SegmentSketchContextToolbar"; } }

            /// <summary>
            /// The Minitoolbar that appears when in sketch mode and appropriate.
            /// </summary>
            public static string esri_editing_SegmentSketchFinishClearContextToolbar { get { return "esri_editing_SegmentSketchFinishClearContextToolbar"; } }

            /// <summary>
            /// ManageTemplatesMiniToolbar
            /// </summary>
            public static string esri_editing_ManageTemplatesToolbar { get { return "esri_editing_ManageTemplatesToolbar"; } }

            /// <summary>
            /// Shows an undo button
            /// </summary>
            public static string esri_editing_MultipointContextToolbar { get { return "esri_editing_MultipointContextToolbar"; } }

            /// <summary>
            /// SketchToolbar
            /// </summary>
            public static string esri_editing_SketchToolbar { get { return "esri_editing_SketchToolbar"; } }

            /// <summary>
            /// Text Edit toolbar
            /// </summary>
            public static string esri_editing_TextEditToolbar { get { return "esri_editing_TextEditToolbar"; } }

            /// <summary>
            /// Mini Toolbar with Segment Sketch tool selected.
            /// </summary>
            public static string esri_editing_ModifyEdgeSketchToolbar { get { return "esri_editing_ModifyEdgeSketchToolbar"; } }

            /// <summary>
            /// Mini toolbar for the Move sketch tool.
            /// </summary>
            public static string esri_editing_MoveToolbar { get { return "esri_editing_MoveToolbar"; } }

            /// <summary>
            /// Mini toolbar for the Move Edge sketch tool.
            /// </summary>
            public static string esri_editing_MoveEdgeToolbar { get { return "esri_editing_MoveEdgeToolbar"; } }

            /// <summary>
            /// Mini toolbar for the Move Utility sketch tool
            /// </summary>
            public static string esri_editing_MoveUtilityToolbar { get { return "esri_editing_MoveUtilityToolbar"; } }

            /// <summary>
            /// Actions for Push Pull
            /// </summary>
            public static string esri_editing_toolbar_PushPullTool { get { return "esri_editing_toolbar_PushPullTool"; } }
        }

        /// <summary>
        /// Ids of built-in toolbars, returned as their exact names.
        /// </summary>
        public static class Toolbar
        {
            /// <summary>
            /// Toolbar associated with the Edit Parcel Record tool palette.
            /// </summary>
            public static string esri_editing_parcelRecordToolbar { get { return "esri_editing_parcelRecordToolbar"; } }

            /// <summary>
            /// Font Toolbar
            /// </summary>
            public static string esri_modelbuilder_labelTextFontToolBar { get { return "esri_modelbuilder_labelTextFontToolBar"; } }

            /// <summary>
            /// Text Symbol Font Toolbar
            /// </summary>
            public static string esri_layouts_textSymbolFontToolbar { get { return "esri_layouts_textSymbolFontToolbar"; } }

            /// <summary>
            /// KML Label Text Symbol Font Toolbar
            /// </summary>
            public static string esri_mapping_kmlLabelTextSymbolFontToolbar { get { return "esri_mapping_kmlLabelTextSymbolFontToolbar"; } }

            /// <summary>
            /// Label Text Symbol Font Toolbar
            /// </summary>
            public static string esri_mapping_labelTextSymbolFontToolbar { get { return "esri_mapping_labelTextSymbolFontToolbar"; } }

            /// <summary>
            /// Toolbar associated with the Label class expression builder.
            /// </summary>
            public static string esri_mapping_labelClassNameToolbar { get { return "esri_mapping_labelClassNameToolbar"; } }

            /// <summary>
            /// Toolbar associated with the Label class expression builder.
            /// </summary>
            public static string esri_mapping_labelClassExpressionToolbar { get { return "esri_mapping_labelClassExpressionToolbar"; } }

            /// <summary>
            /// Toolbar associated with the layer effects pane.
            /// </summary>
            public static string esri_mapping_layerEffectsToolbar { get { return "esri_mapping_layerEffectsToolbar"; } }

            /// <summary>
            /// Toolbar associated with the layer extrusions pane.
            /// </summary>
            public static string esri_mapping_layerExtrusionToolbar { get { return "esri_mapping_layerExtrusionToolbar"; } }

            /// <summary>
            /// Toolbar associated with the alias and layer source context menu in the Tables and Queries pane.
            /// </summary>
            public static string esri_mapping_rangeNameToolbar { get { return "esri_mapping_rangeNameToolbar"; } }

            /// <summary>
            /// Toolbar associated with the alias and layer source pane.
            /// </summary>
            public static string esri_mapping_rangeAliasLayerSourceToolbar { get { return "esri_mapping_rangeAliasLayerSourceToolbar"; } }

            /// <summary>
            /// BufferWizard:DefaultToolbarTitle
            /// </summary>
            public static string esri_workflow_bufferToolbar { get { return "esri_workflow_bufferToolbar"; } }
        }

        /// <summary>
        /// Ids of built-in combo boxes, returned as their exact names.
        /// </summary>
        public static class Combobox
        {
            /// <summary>
            /// dropdown for changing font
            /// </summary>
            public static string esri_modelbuilder_labelTextFontFamilyComboBox { get { return "esri_modelbuilder_labelTextFontFamilyComboBox"; } }

            /// <summary>
            /// dropdown for changing font size
            /// </summary>
            public static string esri_modelbuilder_labelTextFontSizeComboBox { get { return "esri_modelbuilder_labelTextFontSizeComboBox"; } }

            /// <summary>
            /// sub element
            /// </summary>
            public static string esri_layouts_subElementComboBox { get { return "esri_layouts_subElementComboBox"; } }

            /// <summary>
            /// Returns the id of the layout symbol size combo box.
            /// </summary>
            public static string esri_layouts_symbolSizeComboBox { get { return "esri_layouts_symbolSizeComboBox"; } }

            /// <summary>
            /// Returns the id of the layout symbol width combo box.
            /// </summary>
            public static string esri_layouts_symbolWidthComboBox { get { return "esri_layouts_symbolWidthComboBox"; } }

            /// <summary>
            /// Returns the id of the layout text font size combo box.
            /// </summary>
            public static string esri_layouts_textSymbolFontSizeComboBox { get { return "esri_layouts_textSymbolFontSizeComboBox"; } }

            /// <summary>
            /// Text Symbol Font Style ComboBox
            /// </summary>
            public static string esri_layouts_textSymbolStyleComboBox { get { return "esri_layouts_textSymbolStyleComboBox"; } }

            /// <summary>
            /// resize drop down
            /// </summary>
            public static string esri_layouts_resizeBehaviorComboBox { get { return "esri_layouts_resizeBehaviorComboBox"; } }

            /// <summary>
            /// Returns the id of the layout units combo box.
            /// </summary>
            public static string esri_layouts_unitsComboBox { get { return "esri_layouts_unitsComboBox"; } }

            /// <summary>
            /// Returns the id of the layout label position control; unlike its neighbours the id
            /// has no ComboBox suffix.
            /// </summary>
            public static string esri_layouts_labelPosition { get { return "esri_layouts_labelPosition"; } }

            /// <summary>
            /// Returns the id of the marks frequency combo box.
            /// </summary>
            public static string esri_layouts_marksFrequencyComboBox { get { return "esri_layouts_marksFrequencyComboBox"; } }

            /// <summary>
            /// Returns the id of the marks position combo box.
            /// </summary>
            public static string esri_layouts_marksPositionComboBox { get { return "esri_layouts_marksPositionComboBox"; } }

            /// <summary>
            /// Returns the id of the numbers frequency combo box.
            /// </summary>
            public static string esri_layouts_numbersFrequencyComboBox { get { return "esri_layouts_numbersFrequencyComboBox"; } }

            /// <summary>
            /// Returns the id of the numbers position combo box.
            /// </summary>
            public static string esri_layouts_numbersPositionComboBox { get { return "esri_layouts_numbersPositionComboBox"; } }

            /// <summary>
            /// North indicator northType drop down for changing calibration method
            /// </summary>
            public static string esri_layouts_northTypeComboBox { get { return "esri_layouts_northTypeComboBox"; } }

            /// <summary>
            /// Labeling ClassID
            /// </summary>
            public static string esri_mapping_StyleClassCombobox { get { return "esri_mapping_StyleClassCombobox"; } }

            /// <summary>
            /// Expression Language Combo Box 
            /// </summary>
            public static string esri_mapping_labelClassExpressionComboBox { get { return "esri_mapping_labelClassExpressionComboBox"; } }

            /// <summary>
            /// Label Text Symbol Font Size ComboBox
            /// </summary>
            public static string esri_mapping_labelTextSymbolFontSizeComboBox { get { return "esri_mapping_labelTextSymbolFontSizeComboBox"; } }

            /// <summary>
            /// Label Text Symbol Font Style ComboBox
            /// </summary>
            public static string esri_mapping_labelTextSymbolFontStyleComboBox { get { return "esri_mapping_labelTextSymbolFontStyleComboBox"; } }

            /// <summary>
            /// RangeNameCombobox
            /// </summary>
            public static string esri_mapping_rangeNamesComboBox { get { return "esri_mapping_rangeNamesComboBox"; } }

            /// <summary>
            /// Returns the id of the range alias layer source combo box.
            /// </summary>
            public static string esri_mapping_rangeAliasLayerSourceComboBox { get { return "esri_mapping_rangeAliasLayerSourceComboBox"; } }

            /// <summary>
            /// Returns the id of the layer definition query combo box.
            /// </summary>
            public static string esri_mapping_layerDefQueryComboBox { get { return "esri_mapping_layerDefQueryComboBox"; } }

            /// <summary>
            /// Returns the id of the raster layer renderer control; it carries no ComboBox suffix.
            /// </summary>
            public static string esri_mapping_rasterLayerRenderer { get { return "esri_mapping_rasterLayerRenderer"; } }

            /// <summary>
            /// Returns the id of the version owner combo box.
            /// </summary>
            public static string esri_versionview_versionOwnerComboBox { get { return "esri_versionview_versionOwnerComboBox"; } }

            /// <summary>
            /// BufferWizard:SimpleUnitsComboBoxId
            /// </summary>
            public static string esri_workflow_bufferUnitsComboBox { get { return "esri_workflow_bufferUnitsComboBox"; } }
        }

        /// <summary>
        /// Ids of built-in dialogs; these carry no esri prefix, so they cannot be built from the
        /// prefix pattern.
        /// </summary>
        public static class Dialog
        {
            /// <summary>
            /// 'GPEnvironments'
            /// </summary>
            public static string GPEnvironments { get { return "GPEnvironments"; } }

            /// <summary>
            /// 'GPGallery'
            /// </summary>
            public static string GP_Gallery_Customize { get { return "GP_Gallery_Customize"; } }
        }

        /// <summary>
        /// Ids of built-in edit boxes, returned as their exact names.
        /// </summary>
        public static class Editbox
        {
            /// <summary>
            /// northCalibrationAngleEditBox
            /// </summary>
            public static string esri_layouts_northCalibrationAngleEditBox { get { return "esri_layouts_northCalibrationAngleEditBox"; } }

            /// <summary>
            /// northCalculatedAngleEditBox
            /// </summary>
            public static string esri_layouts_northCalculatedAngleEditBox { get { return "esri_layouts_northCalculatedAngleEditBox"; } }

            /// <summary>
            /// Returns the id of the divisions edit box.
            /// </summary>
            public static string esri_layouts_divisionsEditBox { get { return "esri_layouts_divisionsEditBox"; } }

            /// <summary>
            /// Returns the id of the layout label edit box; it has no EditBox suffix.
            /// </summary>
            public static string esri_layouts_label { get { return "esri_layouts_label"; } }

            /// <summary>
            /// Editbox for filtering fields by name
            /// </summary>
            public static string esri_fieldsview_filterNameEditBox { get { return "esri_fieldsview_filterNameEditBox"; } }

            /// <summary>
            /// Editbox for filtering fields by domain
            /// </summary>
            public static string esri_fieldsview_filterDomainEditBox { get { return "esri_fieldsview_filterDomainEditBox"; } }

            /// <summary>
            /// Editbox for filtering fields by domain
            /// </summary>
            public static string esri_domainview_filterEditBox { get { return "esri_domainview_filterEditBox"; } }

            /// <summary>
            /// Returns the id of the version name edit box.
            /// </summary>
            public static string esri_versionview_versionNameEditBox { get { return "esri_versionview_versionNameEditBox"; } }

            /// <summary>
            /// Editbox for the units conversion equation
            /// </summary>
            public static string esri_workflow_bufferDistanceEditBox { get { return "esri_workflow_bufferDistanceEditBox"; } }
        }

        /// <summary>
        /// Ids of built-in spinners, returned as their exact names.
        /// </summary>
        public static class Spinner
        {
            /// <summary>
            /// Returns the id of the divisions spinner.
            /// </summary>
            public static string esri_layouts_numDivisionsSpinner { get { return "esri_layouts_numDivisionsSpinner"; } }

            /// <summary>
            /// Returns the id of the subdivisions spinner.
            /// </summary>
            public static string esri_layouts_numSubDivisionsSpinner { get { return "esri_layouts_numSubDivisionsSpinner"; } }

            /// <summary>
            /// Returns the id of the layer transparency spinner.
            /// </summary>
            public static string esri_mapping_spinner_layerTransparency { get { return "esri_mapping_spinner_layerTransparency"; } }

            /// <summary>
            /// Returns the id of the layer flicker spinner.
            /// </summary>
            public static string esri_mapping_layerFlickerSpinner { get { return "esri_mapping_layerFlickerSpinner"; } }

            /// <summary>
            /// Returns the id of the raster rotate angle spinner.
            /// </summary>
            public static string esri_mapping_rasterRotateAngleSpinner { get { return "esri_mapping_rasterRotateAngleSpinner"; } }
        }

        /// <summary>
        /// Ids of built-in tool palettes, returned as their exact names; some ids here name menus
        /// or items, not palettes.
        /// </summary>
        public static class Toolpalette
        {
            /// <summary>
            /// Returns the id of the layout select tool palette.
            /// </summary>
            public static string esri_layouts_selectToolPalette { get { return "esri_layouts_selectToolPalette"; } }

            /// <summary>
            /// Returns the id of the new polygon graphic palette.
            /// </summary>
            public static string esri_layouts_newPolygonGraphicToolPalette { get { return "esri_layouts_newPolygonGraphicToolPalette"; } }

            /// <summary>
            /// Returns the id of the new line graphic palette.
            /// </summary>
            public static string esri_layouts_newLineGraphicToolPalette { get { return "esri_layouts_newLineGraphicToolPalette"; } }

            /// <summary>
            /// Returns the id of the new text palette.
            /// </summary>
            public static string esri_layouts_newTextToolPalette { get { return "esri_layouts_newTextToolPalette"; } }

            /// <summary>
            /// Returns the id of the map frame reshape palette.
            /// </summary>
            public static string esri_layouts_reshapeMapFrameToolPalette { get { return "esri_layouts_reshapeMapFrameToolPalette"; } }

            /// <summary>
            /// Returns the id of the map select tool palette.
            /// </summary>
            public static string esri_mapping_selectToolPalette { get { return "esri_mapping_selectToolPalette"; } }

            /// <summary>
            /// 'new map palette'
            /// </summary>
            public static string esri_mapping_newMapPalette { get { return "esri_mapping_newMapPalette"; } }

            /// <summary>
            /// Returns the id of the raster layer selection menu, kept with the palettes.
            /// </summary>
            public static string esri_mapping_rasterLayerSelectionMenu { get { return "esri_mapping_rasterLayerSelectionMenu"; } }

            /// <summary>
            /// Returns the id of the raster selection operation menu, kept with the palettes.
            /// </summary>
            public static string esri_mapping_rasterLayerSelectionOperationMenu { get { return "esri_mapping_rasterLayerSelectionOperationMenu"; } }

            /// <summary>
            /// Returns the id of the new style item palette.
            /// </summary>
            public static string esri_mapping_newStyleItem { get { return "esri_mapping_newStyleItem"; } }

            /// <summary>
            /// 'add item palette'
            /// </summary>
            public static string esri_mapping_styleViewToolPalette { get { return "esri_mapping_styleViewToolPalette"; } }

            /// <summary>
            /// 'sort option palette'
            /// </summary>
            public static string esri_mapping_styleSortToolPalette { get { return "esri_mapping_styleSortToolPalette"; } }

            /// <summary>
            /// Provides the tools used in the measure dockpane.
            /// </summary>
            public static string esri_mapping_measureToolPalette { get { return "esri_mapping_measureToolPalette"; } }

            /// <summary>
            /// Returns the id of the delete jobs palette.
            /// </summary>
            public static string esri_workflow_deleteJobsPalette { get { return "esri_workflow_deleteJobsPalette"; } }

            /// <summary>
            /// Returns the id of the workflow view palette.
            /// </summary>
            public static string esri_workflow_workflowViewPalette { get { return "esri_workflow_workflowViewPalette"; } }
        }
    }
}
