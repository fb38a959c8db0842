namespace ArcGIS.Desktop.Framework
{
    /// <summary>
    /// Class containing string keys used in the add-in's DAML.
    /// </summary>
    public static partial class DAML
    {
        /// <summary>
        /// Keys for buttons.
        /// </summary>
        public static partial class Button
        {
            public static string esri_workflow_manageAttachments
            {
                get
                {
                    return "esri_workflow_manageAttachments";
                }
            }

            public static string esri_workflow_createJobContextMenuFavorite
            {
                get
                {
                    return "esri_workflow_createJobContextMenuFavorite";
                }
            }

            public static string esri_workflow_createJobContextMenuUnfavorite
            {
                get
                {
                    return "esri_workflow_createJobContextMenuUnfavorite";
                }
            }

            public static string esri_workflow_createJobsGP
            {
                get
                {
                    return "esri_workflow_createJobsGP";
                }
            }

            public static string esri_workflow_canvas_fitToWindowButton
            {
                get
                {
                    return "esri_workflow_canvas_fitToWindowButton";
                }
            }

            public static string esri_workflow_canvas_zoomToCurStepButton
            {
                get
                {
                    return "esri_workflow_canvas_zoomToCurStepButton";
                }
            }

            public static string esri_workflow_canvas_zoomInButton
            {
                get
                {
                    return "esri_workflow_canvas_zoomInButton";
                }
            }

            public static string esri_workflow_canvas_zoomOutButton
            {
                get
                {
                    return "esri_workflow_canvas_zoomOutButton";
                }
            }

            public static string esri_workflow_canvas_panButton
            {
                get
                {
                    return "esri_workflow_canvas_panButton";
                }
            }

            public static string esri_workflow_exportMap
            {
                get
                {
                    return "esri_workflow_exportMap";
                }
            }
        }

        /// <summary>
        /// Keys for dynamic menus.
        /// </summary>
        public static class Dynamicmenu
        {
            public static string esri_projectItemDeleteDynamicMenu
            {
                get
                {
                    return "esri_projectItemDeleteDynamicMenu";
                }
            }

            public static string esri_projectItemOpenDesignViewMenu
            {
                get
                {
                    return "esri_projectItemOpenDesignViewMenu";
                }
            }

            public static string esri_projectItemOpenDesignViewDomainsMenu
            {
                get
                {
                    return "esri_projectItemOpenDesignViewDomainsMenu";
                }
            }

            public static string esri_projectItemOpenDesignViewFieldsMenu
            {
                get
                {
                    return "esri_projectItemOpenDesignViewFieldsMenu";
                }
            }

            public static string esri_projectItemOpenDesignViewSubtypesMenu
            {
                get
                {
                    return "esri_projectItemOpenDesignViewSubtypesMenu";
                }
            }

            public static string esri_projectItemLocatorsMenu
            {
                get
                {
                    return "esri_projectItemLocatorsMenu";
                }
            }

            public static string esri_favoritesItemPersistDynamicMenu
            {
                get
                {
                    return "esri_favoritesItemPersistDynamicMenu";
                }
            }

            public static string esri_favoritesGeodatabasePropertyMenu
            {
                get
                {
                    return "esri_favoritesGeodatabasePropertyMenu";
                }
            }

            public static string esri_editing_EFW_CommandsDynamicMenu
            {
                get
                {
                    return "esri_editing_EFW_CommandsDynamicMenu";
                }
            }

            public static string esri_editing_editablityDynamicMenu
            {
                get
                {
                    return "esri_editing_editablityDynamicMenu";
                }
            }

            public static string esri_editing_topology_RowDynamicMenu
            {
                get
                {
                    return "esri_editing_topology_RowDynamicMenu";
                }
            }

            public static string esri_editing_topology_fixTool_DynamicMenu
            {
                get
                {
                    return "esri_editing_topology_fixTool_DynamicMenu";
                }
            }

            public static string esri_modelbuilder_connectElementsDynamicMenu
            {
                get
                {
                    return "esri_modelbuilder_connectElementsDynamicMenu";
                }
            }

            public static string esri_modelbuilder_makeVariableFromParameterDynamicMenu
            {
                get
                {
                    return "esri_modelbuilder_makeVariableFromParameterDynamicMenu";
                }
            }

            public static string esri_modelbuilder_makeVariableFromEnvironmentDynamicMenu
            {
                get
                {
                    return "esri_modelbuilder_makeVariableFromEnvironmentDynamicMenu";
                }
            }

            public static string esri_modelbuilder_searchFilterDynamicMenu
            {
                get
                {
                    return "esri_modelbuilder_searchFilterDynamicMenu";
                }
            }

            public static string esri_geoprocessing_NewETLTool
            {
                get
                {
                    return "esri_geoprocessing_NewETLTool";
                }
            }

            public static string esri_geoprocessing_PythonToolboxEncryptionMenu
            {
                get
                {
                    return "esri_geoprocessing_PythonToolboxEncryptionMenu";
                }
            }

            public static string esri_layouts_addFieldToTableMenu
            {
                get
                {
                    return "esri_layouts_addFieldToTableMenu";
                }
            }

            public static string esri_layouts_reshapeMapFrameSource_Existing
            {
                get
                {
                    return "esri_layouts_reshapeMapFrameSource_Existing";
                }
            }

            public static string esri_projectItemAddToMapDynamicMenu
            {
                get
                {
                    return "esri_projectItemAddToMapDynamicMenu";
                }
            }

            public static string esri_mapping_setBasemapLayerTypeMenu
            {
                get
                {
                    return "esri_mapping_setBasemapLayerTypeMenu";
                }
            }

            public static string esri_mapping_selectableLayersMenu
            {
                get
                {
                    return "esri_mapping_selectableLayersMenu";
                }
            }

            public static string esri_mapping_layerDepthPriorityDynamicMenu
            {
                get
                {
                    return "esri_mapping_layerDepthPriorityDynamicMenu";
                }
            }

            public static string esri_mapping_updateBookmarksMenu
            {
                get
                {
                    return "esri_mapping_updateBookmarksMenu";
                }
            }

            public static string esri_mapping_enablePopupsMenu
            {
                get
                {
                    return "esri_mapping_enablePopupsMenu";
                }
            }
        }

        /// <summary>
        /// Keys for galleries.
        /// </summary>
        public static class Gallery
        {
            public static string esri_layerTemplateGallery
            {
                get
                {
                    return "esri_layerTemplateGallery";
                }
            }

            public static string esri_dataReviewer_newRulesGallery
            {
                get
                {
                    return "esri_dataReviewer_newRulesGallery";
                }
            }

            public static string esri_EditFeaturesGallery
            {
                get
                {
                    return "esri_EditFeaturesGallery";
                }
            }

            public static string esri_geoprocessingGallery
            {
                get
                {
                    return "esri_geoprocessingGallery";
                }
            }

            public static string esri_cadToolsGallery
            {
                get
                {
                    return "esri_cadToolsGallery";
                }
            }

            public static string esri_layouts_gallery
            {
                get
                {
                    return "esri_layouts_gallery";
                }
            }

            public static string esri_layouts_pageOrientationGallery
            {
                get
                {
                    return "esri_layouts_pageOrientationGallery";
                }
            }

            public static string esri_layouts_pageSizeGallery
            {
                get
                {
                    return "esri_layouts_pageSizeGallery";
                }
            }

            public static string esri_layouts_seriesGallery
            {
                get
                {
                    return "esri_layouts_seriesGallery";
                }
            }

            public static string esri_layouts_polygonStyleGallery
            {
                get
                {
                    return "esri_layouts_polygonStyleGallery";
                }
            }

            public static string esri_layouts_polygonStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_polygonStyleGalleryInLine";
                }
            }

            public static string esri_layouts_lineStyleGallery
            {
                get
                {
                    return "esri_layouts_lineStyleGallery";
                }
            }

            public static string esri_layouts_lineStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_lineStyleGalleryInLine";
                }
            }

            public static string esri_layouts_pointStyleGallery
            {
                get
                {
                    return "esri_layouts_pointStyleGallery";
                }
            }

            public static string esri_layouts_pointStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_pointStyleGalleryInLine";
                }
            }

            public static string esri_layouts_textStyleGallery
            {
                get
                {
                    return "esri_layouts_textStyleGallery";
                }
            }

            public static string esri_layouts_textStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_textStyleGalleryInLine";
                }
            }

            public static string esri_layouts_dynamicTextGallery
            {
                get
                {
                    return "esri_layouts_dynamicTextGallery";
                }
            }

            public static string esri_layouts_backgroundStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_backgroundStyleGalleryInLine";
                }
            }

            public static string esri_layouts_borderStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_borderStyleGalleryInLine";
                }
            }

            public static string esri_layouts_shadowStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_shadowStyleGalleryInLine";
                }
            }

            public static string esri_layouts_northArrowStyleGallery
            {
                get
                {
                    return "esri_layouts_northArrowStyleGallery";
                }
            }

            public static string esri_layouts_northArrowStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_northArrowStyleGalleryInLine";
                }
            }

            public static string esri_layouts_scaleBarStyleGallery
            {
                get
                {
                    return "esri_layouts_scaleBarStyleGallery";
                }
            }

            public static string esri_layouts_scaleBarStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_scaleBarStyleGalleryInLine";
                }
            }

            public static string esri_layouts_meterReferenceStyleGallery
            {
                get
                {
                    return "esri_layouts_meterReferenceStyleGallery";
                }
            }

            public static string esri_layouts_meterReferenceStyleGalleryInLine
            {
                get
                {
                    return "esri_layouts_meterReferenceStyleGalleryInLine";
                }
            }

            public static string esri_layouts_newMapFrameGallery
            {
                get
                {
                    return "esri_layouts_newMapFrameGallery";
                }
            }

            public static string esri_layouts_mapFrameSourceGallery
            {
                get
                {
                    return "esri_layouts_mapFrameSourceGallery";
                }
            }

            public static string esri_layouts_mapSurroundMapFrameGallery
            {
                get
                {
                    return "esri_layouts_mapSurroundMapFrameGallery";
                }
            }

            public static string esri_layouts_newExtentIndicatorMapFrameGallery
            {
                get
                {
                    return "esri_layouts_newExtentIndicatorMapFrameGallery";
                }
            }

            public static string esri_layouts_newMapGridStyleGallery
            {
                get
                {
                    return "esri_layouts_newMapGridStyleGallery";
                }
            }

            public static string esri_layouts_newChartGallery
            {
                get
                {
                    return "esri_layouts_newChartGallery";
                }
            }

            public static string esri_layouts_newMapSurroundGallery
            {
                get
                {
                    return "esri_layouts_newMapSurroundGallery";
                }
            }

            public static string esri_reports_gallery
            {
                get
                {
                    return "esri_reports_gallery";
                }
            }

            public static string esri_mapping_tocFilterGallery
            {
                get
                {
                    return "esri_mapping_tocFilterGallery";
                }
            }

            public static string esri_mapping_basemapGallery
            {
                get
                {
                    return "esri_mapping_basemapGallery";
                }
            }

            public static string esri_mapping_previewBasemapGallery
            {
                get
                {
                    return "esri_mapping_previewBasemapGallery";
                }
            }

            public static string esri_mapping_bookmarksNavigateGallery
            {
                get
                {
                    return "esri_mapping_bookmarksNavigateGallery";
                }
            }

            public static string esri_mapping_bookmarksUpdateGallery
            {
                get
                {
                    return "esri_mapping_bookmarksUpdateGallery";
                }
            }

            public static string esri_mapping_rasterStretchTypeGallery
            {
                get
                {
                    return "esri_mapping_rasterStretchTypeGallery";
                }
            }

            public static string esri_mapping_rasterResamplingTypeGallery
            {
                get
                {
                    return "esri_mapping_rasterResamplingTypeGallery";
                }
            }

            public static string esri_mapping_rasterBandCombinationGallery
            {
                get
                {
                    return "esri_mapping_rasterBandCombinationGallery";
                }
            }

            public static string esri_mapping_layerSymbologyGallery
            {
                get
                {
                    return "esri_mapping_layerSymbologyGallery";
                }
            }

            public static string esri_mapping_wmsSubLayerSymbologyGallery
            {
                get
                {
                    return "esri_mapping_wmsSubLayerSymbologyGallery";
                }
            }

            public static string esri_mapping_labelTextSymbolStylesGallery
            {
                get
                {
                    return "esri_mapping_labelTextSymbolStylesGallery";
                }
            }

            public static string esri_mapping_labelPlacementStyleGallery
            {
                get
                {
                    return "esri_mapping_labelPlacementStyleGallery";
                }
            }

            public static string esri_mapping_rasterTemplateGallery
            {
                get
                {
                    return "esri_mapping_rasterTemplateGallery";
                }
            }

            public static string esri_mapping_rasterLayerSymbologyGallery
            {
                get
                {
                    return "esri_mapping_rasterLayerSymbologyGallery";
                }
            }

            public static string esri_mapping_rasterMosaicMethodsGallery
            {
                get
                {
                    return "esri_mapping_rasterMosaicMethodsGallery";
                }
            }

            public static string esri_mapping_rasterMosaicOperatorsGallery
            {
                get
                {
                    return "esri_mapping_rasterMosaicOperatorsGallery";
                }
            }

            public static string esri_mapping_rasterRenderingRulesGallery
            {
                get
                {
                    return "esri_mapping_rasterRenderingRulesGallery";
                }
            }

            public static string esri_mapping_layer3DFaceCullingGallery
            {
                get
                {
                    return "esri_mapping_layer3DFaceCullingGallery";
                }
            }

            public static string esri_mapping_layer3DLightingGallery
            {
                get
                {
                    return "esri_mapping_layer3DLightingGallery";
                }
            }

            public static string esri_mapping_layerExtrusionTypeGallery
            {
                get
                {
                    return "esri_mapping_layerExtrusionTypeGallery";
                }
            }

            public static string esri_mapping_simpleLayerGallery
            {
                get
                {
                    return "esri_mapping_simpleLayerGallery";
                }
            }

            public static string esri_mapping_addDataGallery
            {
                get
                {
                    return "esri_mapping_addDataGallery";
                }
            }

            public static string esri_mapping_tableRelatesGallery
            {
                get
                {
                    return "esri_mapping_tableRelatesGallery";
                }
            }

            public static string esri_mapping_importToKeyframeGallery
            {
                get
                {
                    return "esri_mapping_importToKeyframeGallery";
                }
            }

            public static string esri_mapping_animationOverlayGallery
            {
                get
                {
                    return "esri_mapping_animationOverlayGallery";
                }
            }

            public static string esri_mapping_interactiveAnalysisGallery
            {
                get
                {
                    return "esri_mapping_interactiveAnalysisGallery";
                }
            }

            public static string esri_mapping_sceneViewModeGallery
            {
                get
                {
                    return "esri_mapping_sceneViewModeGallery";
                }
            }

            public static string esri_workflow_createJobGallery
            {
                get
                {
                    return "esri_workflow_createJobGallery";
                }
            }

            public static string esri_workflow_jobModifyAttachments
            {
                get
                {
                    return "esri_workflow_jobModifyAttachments";
                }
            }
        }

        /// <summary>
        /// Keys for groups.
        /// </summary>
        public static partial class Group
        {
            public static string esri_project_layerTemplate
            {
                get
                {
                    return "esri_project_layerTemplate";
                }
            }

            public static string esri_core_projectData
            {
                get
                {
                    return "esri_core_projectData";
                }
            }

            public static string esri_core_favoritesData
            {
                get
                {
                    return "esri_core_favoritesData";
                }
            }

            public static string esri_core_projectViewOptionsGroup
            {
                get
                {
                    return "esri_core_projectViewOptionsGroup";
                }
            }

            public static string esri_core_clipboardGroup
            {
                get
                {
                    return "esri_core_clipboardGroup";
                }
            }

            public static string esri_core_organize
            {
                get
                {
                    return "esri_core_organize";
                }
            }

            public static string esri_core_dockWindows
            {
                get
                {
                    return "esri_core_dockWindows";
                }
            }

            public static string esri_core_previewNavigateGroup
            {
                get
                {
                    return "esri_core_previewNavigateGroup";
                }
            }

            public static string esri_core_previewPreviewGroup
            {
                get
                {
                    return "esri_core_previewPreviewGroup";
                }
            }

            public static string esri_dataReviewer_NewRulesGroup
            {
                get
                {
                    return "esri_dataReviewer_NewRulesGroup";
                }
            }

            public static string esri_dataReviewer_DataReviewerGroup
            {
                get
                {
                    return "esri_dataReviewer_DataReviewerGroup";
                }
            }

            public static string esri_dataReviewer_RulesClipboardGroup
            {
                get
                {
                    return "esri_dataReviewer_RulesClipboardGroup";
                }
            }

            public static string esri_dataReviewer_Selection
            {
                get
                {
                    return "esri_dataReviewer_Selection";
                }
            }

            public static string esri_dataReviewer_AutomatedReviewGroup
            {
                get
                {
                    return "esri_dataReviewer_AutomatedReviewGroup";
                }
            }

            public static string esri_dataReviewer_Results
            {
                get
                {
                    return "esri_dataReviewer_Results";
                }
            }

            public static string esri_dataReviewer_VisualReviewGroup
            {
                get
                {
                    return "esri_dataReviewer_VisualReviewGroup";
                }
            }

            public static string esri_dataReviewer_CloseGroup
            {
                get
                {
                    return "esri_dataReviewer_CloseGroup";
                }
            }

            public static string esri_editing_Manage
            {
                get
                {
                    return "esri_editing_Manage";
                }
            }

            public static string esri_editing_Snapping
            {
                get
                {
                    return "esri_editing_Snapping";
                }
            }

            public static string esri_editing_Features
            {
                get
                {
                    return "esri_editing_Features";
                }
            }

            public static string esri_editing_selectionGroup
            {
                get
                {
                    return "esri_editing_selectionGroup";
                }
            }

            public static string esri_editing_EditGallery
            {
                get
                {
                    return "esri_editing_EditGallery";
                }
            }

            public static string esri_editing_elevationGroup
            {
                get
                {
                    return "esri_editing_elevationGroup";
                }
            }

            public static string esri_editing_tableRowGroup
            {
                get
                {
                    return "esri_editing_tableRowGroup";
                }
            }

            public static string esri_editing_tableFieldsGroup
            {
                get
                {
                    return "esri_editing_tableFieldsGroup";
                }
            }

            public static string esri_editing_tableSelectionGroup
            {
                get
                {
                    return "esri_editing_tableSelectionGroup";
                }
            }

            public static string esri_editing_tableToolsGroup
            {
                get
                {
                    return "esri_editing_tableToolsGroup";
                }
            }

            public static string esri_editing_tableRelationshipGroup
            {
                get
                {
                    return "esri_editing_tableRelationshipGroup";
                }
            }

            public static string esri_editing_tableExportGroup
            {
                get
                {
                    return "esri_editing_tableExportGroup";
                }
            }

            public static string esri_editing_tableFilterGroup
            {
                get
                {
                    return "esri_editing_tableFilterGroup";
                }
            }

            public static string esri_editing_parcelRecordGroup
            {
                get
                {
                    return "esri_editing_parcelRecordGroup";
                }
            }

            public static string esri_editing_parcelManageRecordGroup
            {
                get
                {
                    return "esri_editing_parcelManageRecordGroup";
                }
            }

            public static string esri_editing_parcelSplitsAndMergesGroup
            {
                get
                {
                    return "esri_editing_parcelSplitsAndMergesGroup";
                }
            }

            public static string esri_editing_parcelConstructionGroup
            {
                get
                {
                    return "esri_editing_parcelConstructionGroup";
                }
            }

            public static string esri_modelbuilder_labelTextFormatGroup
            {
                get
                {
                    return "esri_modelbuilder_labelTextFormatGroup";
                }
            }

            public static string esri_geoprocessing_projectTools
            {
                get
                {
                    return "esri_geoprocessing_projectTools";
                }
            }

            public static string esri_geoprocessing_analysisTools
            {
                get
                {
                    return "esri_geoprocessing_analysisTools";
                }
            }

            public static string esri_geoprocessing_portal
            {
                get
                {
                    return "esri_geoprocessing_portal";
                }
            }

            public static string esri_geoprocessing_analysis2
            {
                get
                {
                    return "esri_geoprocessing_analysis2";
                }
            }

            public static string esri_modelbuilder_editGroup
            {
                get
                {
                    return "esri_modelbuilder_editGroup";
                }
            }

            public static string esri_modelbuilder_newModelGroup
            {
                get
                {
                    return "esri_modelbuilder_newModelGroup";
                }
            }

            public static string esri_modelbuilder_viewGroup
            {
                get
                {
                    return "esri_modelbuilder_viewGroup";
                }
            }

            public static string esri_modelbuilder_runGroup
            {
                get
                {
                    return "esri_modelbuilder_runGroup";
                }
            }

            public static string esri_modelbuilder_modeGroup
            {
                get
                {
                    return "esri_modelbuilder_modeGroup";
                }
            }

            public static string esri_modelbuilder_insertGroup
            {
                get
                {
                    return "esri_modelbuilder_insertGroup";
                }
            }

            public static string esri_modelbuilder_exportGroup
            {
                get
                {
                    return "esri_modelbuilder_exportGroup";
                }
            }

            public static string esri_modelbuilder_groupGroup
            {
                get
                {
                    return "esri_modelbuilder_groupGroup";
                }
            }

            public static string esri_geoprocessing_datainterop_group
            {
                get
                {
                    return "esri_geoprocessing_datainterop_group";
                }
            }

            public static string esri_geoprocessing_cadToolsGroup
            {
                get
                {
                    return "esri_geoprocessing_cadToolsGroup";
                }
            }

            public static string esri_layouts_clipboardGroup
            {
                get
                {
                    return "esri_layouts_clipboardGroup";
                }
            }

            public static string esri_layouts_pageDesignGroup
            {
                get
                {
                    return "esri_layouts_pageDesignGroup";
                }
            }

            public static string esri_layouts_pageShowGroup
            {
                get
                {
                    return "esri_layouts_pageShowGroup";
                }
            }

            public static string esri_layouts_pageNavigateGroup
            {
                get
                {
                    return "esri_layouts_pageNavigateGroup";
                }
            }

            public static string esri_layouts_mapActivatedPageNavigateGroup
            {
                get
                {
                    return "esri_layouts_mapActivatedPageNavigateGroup";
                }
            }

            public static string esri_layouts_mapFrameGroup
            {
                get
                {
                    return "esri_layouts_mapFrameGroup";
                }
            }

            public static string esri_layouts_activatedMapGroup
            {
                get
                {
                    return "esri_layouts_activatedMapGroup";
                }
            }

            public static string esri_layouts_selectionGroup
            {
                get
                {
                    return "esri_layouts_selectionGroup";
                }
            }

            public static string esri_layouts_insertMapFrameGroup
            {
                get
                {
                    return "esri_layouts_insertMapFrameGroup";
                }
            }

            public static string esri_layouts_insertMapSurroundGroup
            {
                get
                {
                    return "esri_layouts_insertMapSurroundGroup";
                }
            }

            public static string esri_layouts_insertTextGroup
            {
                get
                {
                    return "esri_layouts_insertTextGroup";
                }
            }

            public static string esri_layouts_insertGraphicGroup
            {
                get
                {
                    return "esri_layouts_insertGraphicGroup";
                }
            }

            public static string esri_layouts_subElementGroup
            {
                get
                {
                    return "esri_layouts_subElementGroup";
                }
            }

            public static string esri_layouts_polygonFormatGroup
            {
                get
                {
                    return "esri_layouts_polygonFormatGroup";
                }
            }

            public static string esri_layouts_lineFormatGroup
            {
                get
                {
                    return "esri_layouts_lineFormatGroup";
                }
            }

            public static string esri_layouts_pointFormatGroup
            {
                get
                {
                    return "esri_layouts_pointFormatGroup";
                }
            }

            public static string esri_layouts_textFormatGroup
            {
                get
                {
                    return "esri_layouts_textFormatGroup";
                }
            }

            public static string esri_layouts_backgroundFormatGroup
            {
                get
                {
                    return "esri_layouts_backgroundFormatGroup";
                }
            }

            public static string esri_layouts_borderFormatGroup
            {
                get
                {
                    return "esri_layouts_borderFormatGroup";
                }
            }

            public static string esri_layouts_shadowFormatGroup
            {
                get
                {
                    return "esri_layouts_shadowFormatGroup";
                }
            }

            public static string esri_layouts_northArrowFormatGroup
            {
                get
                {
                    return "esri_layouts_northArrowFormatGroup";
                }
            }

            public static string esri_layouts_scaleBarFormatGroup
            {
                get
                {
                    return "esri_layouts_scaleBarFormatGroup";
                }
            }

            public static string esri_layouts_meterReferenceFormatGroup
            {
                get
                {
                    return "esri_layouts_meterReferenceFormatGroup";
                }
            }

            public static string esri_layouts_topoNorthArrowFormatGroup
            {
                get
                {
                    return "esri_layouts_topoNorthArrowFormatGroup";
                }
            }

            public static string esri_layouts_mapSurroundMapFrameGroup
            {
                get
                {
                    return "esri_layouts_mapSurroundMapFrameGroup";
                }
            }

            public static string esri_layouts_northArrowAngleGroup
            {
                get
                {
                    return "esri_layouts_northArrowAngleGroup";
                }
            }

            public static string esri_layouts_scaleBarDivisionsGroup
            {
                get
                {
                    return "esri_layouts_scaleBarDivisionsGroup";
                }
            }

            public static string esri_layouts_scaleBarUnitsGroup
            {
                get
                {
                    return "esri_layouts_scaleBarUnitsGroup";
                }
            }

            public static string esri_layouts_scaleBarMarksGroup
            {
                get
                {
                    return "esri_layouts_scaleBarMarksGroup";
                }
            }

            public static string esri_layouts_scaleBarNumbersGroup
            {
                get
                {
                    return "esri_layouts_scaleBarNumbersGroup";
                }
            }

            public static string esri_layouts_arrangeGroup
            {
                get
                {
                    return "esri_layouts_arrangeGroup";
                }
            }

            public static string esri_layouts_sizeAndPositionGroup
            {
                get
                {
                    return "esri_layouts_sizeAndPositionGroup";
                }
            }

            public static string esri_reports_pageDesignGroup
            {
                get
                {
                    return "esri_reports_pageDesignGroup";
                }
            }

            public static string esri_reports_reportBackgroundGroup
            {
                get
                {
                    return "esri_reports_reportBackgroundGroup";
                }
            }

            public static string esri_reports_insertDataGroup
            {
                get
                {
                    return "esri_reports_insertDataGroup";
                }
            }

            public static string esri_project_styles
            {
                get
                {
                    return "esri_project_styles";
                }
            }

            public static string esri_project_styles_home
            {
                get
                {
                    return "esri_project_styles_home";
                }
            }

            public static string esri_mapping_dockWindows
            {
                get
                {
                    return "esri_mapping_dockWindows";
                }
            }

            public static string esri_mapping_projectFile
            {
                get
                {
                    return "esri_mapping_projectFile";
                }
            }

            public static string esri_mapping_navigateGroup
            {
                get
                {
                    return "esri_mapping_navigateGroup";
                }
            }

            public static string esri_mapping_labelingLayerGroup
            {
                get
                {
                    return "esri_mapping_labelingLayerGroup";
                }
            }

            public static string esri_mapping_labelingGroup
            {
                get
                {
                    return "esri_mapping_labelingGroup";
                }
            }

            public static string esri_mapping_thumbnailGroup
            {
                get
                {
                    return "esri_mapping_thumbnailGroup";
                }
            }

            public static string esri_mapping_labelingMapGroup
            {
                get
                {
                    return "esri_mapping_labelingMapGroup";
                }
            }

            public static string esri_mapping_labelingPlacementStyleGroup
            {
                get
                {
                    return "esri_mapping_labelingPlacementStyleGroup";
                }
            }

            public static string esri_mapping_mapGroup
            {
                get
                {
                    return "esri_mapping_mapGroup";
                }
            }

            public static string esri_mapping_labelingLabelClassGroup
            {
                get
                {
                    return "esri_mapping_labelingLabelClassGroup";
                }
            }

            public static string esri_mapping_labelingScalesGroup
            {
                get
                {
                    return "esri_mapping_labelingScalesGroup";
                }
            }

            public static string esri_mapping_kmlLayerLabelingTextSymbolGroup
            {
                get
                {
                    return "esri_mapping_kmlLayerLabelingTextSymbolGroup";
                }
            }

            public static string esri_mapping_labelingTextSymbolGroup
            {
                get
                {
                    return "esri_mapping_labelingTextSymbolGroup";
                }
            }

            public static string esri_mapping_selectionGroup
            {
                get
                {
                    return "esri_mapping_selectionGroup";
                }
            }

            public static string esri_mapping_inquiryGroup
            {
                get
                {
                    return "esri_mapping_inquiryGroup";
                }
            }

            public static string esri_mapping_offlineGroup
            {
                get
                {
                    return "esri_mapping_offlineGroup";
                }
            }

            public static string esri_mapping_viewGroup
            {
                get
                {
                    return "esri_mapping_viewGroup";
                }
            }

            public static string esri_mapping_syncViewGroup
            {
                get
                {
                    return "esri_mapping_syncViewGroup";
                }
            }

            public static string esri_mapping_layerDefQueryGroup
            {
                get
                {
                    return "esri_mapping_layerDefQueryGroup";
                }
            }

            public static string esri_mapping_layerDataExclusionGroup
            {
                get
                {
                    return "esri_mapping_layerDataExclusionGroup";
                }
            }

            public static string esri_mapping_featureLayerAttributeGroup
            {
                get
                {
                    return "esri_mapping_featureLayerAttributeGroup";
                }
            }

            public static string esri_mapping_layerRelationshipsGroup
            {
                get
                {
                    return "esri_mapping_layerRelationshipsGroup";
                }
            }

            public static string esri_mapping_layerSelectionGroup
            {
                get
                {
                    return "esri_mapping_layerSelectionGroup";
                }
            }

            public static string esri_mapping_sceneLayerSelectionGroup
            {
                get
                {
                    return "esri_mapping_sceneLayerSelectionGroup";
                }
            }

            public static string esri_mapping_layerToolsGroup
            {
                get
                {
                    return "esri_mapping_layerToolsGroup";
                }
            }

            public static string esri_mapping_geocodeToolsGroup
            {
                get
                {
                    return "esri_mapping_geocodeToolsGroup";
                }
            }

            public static string esri_mapping_interactiveAnalysisGroup
            {
                get
                {
                    return "esri_mapping_interactiveAnalysisGroup";
                }
            }

            public static string esri_mapping_layerScaleVisibilityGroup
            {
                get
                {
                    return "esri_mapping_layerScaleVisibilityGroup";
                }
            }

            public static string esri_mapping_layerEffectsGroup
            {
                get
                {
                    return "esri_mapping_layerEffectsGroup";
                }
            }

            public static string esri_mapping__pointCloudLayerEffectsGroup
            {
                get
                {
                    return "esri_mapping__pointCloudLayerEffectsGroup";
                }
            }

            public static string esri_mapping_layerSymbology
            {
                get
                {
                    return "esri_mapping_layerSymbology";
                }
            }

            public static string esri_mapping_subtypeGroupLayerSymbology
            {
                get
                {
                    return "esri_mapping_subtypeGroupLayerSymbology";
                }
            }

            public static string esri_mapping_annotationLayerSymbology
            {
                get
                {
                    return "esri_mapping_annotationLayerSymbology";
                }
            }

            public static string esri_mapping_sceneLayerSymbology
            {
                get
                {
                    return "esri_mapping_sceneLayerSymbology";
                }
            }

            public static string esri_mapping_layerSymbologyWMSSubLayers
            {
                get
                {
                    return "esri_mapping_layerSymbologyWMSSubLayers";
                }
            }

            public static string esri_mapping_layerSymbologyMixedLayers
            {
                get
                {
                    return "esri_mapping_layerSymbologyMixedLayers";
                }
            }

            public static string esri_mapping_layer3DGroup
            {
                get
                {
                    return "esri_mapping_layer3DGroup";
                }
            }

            public static string esri_mapping_layerExtrusion
            {
                get
                {
                    return "esri_mapping_layerExtrusion";
                }
            }

            public static string esri_mapping_navigation
            {
                get
                {
                    return "esri_mapping_navigation";
                }
            }

            public static string esri_mapping_activeRange
            {
                get
                {
                    return "esri_mapping_activeRange";
                }
            }

            public static string esri_mapping_currentRange
            {
                get
                {
                    return "esri_mapping_currentRange";
                }
            }

            public static string esri_mapping_rangeStep
            {
                get
                {
                    return "esri_mapping_rangeStep";
                }
            }

            public static string esri_mapping_rangePlayback
            {
                get
                {
                    return "esri_mapping_rangePlayback";
                }
            }

            public static string esri_mapping_fullRange
            {
                get
                {
                    return "esri_mapping_fullRange";
                }
            }

            public static string esri_mapping_currentTime
            {
                get
                {
                    return "esri_mapping_currentTime";
                }
            }

            public static string esri_mapping_timeStep
            {
                get
                {
                    return "esri_mapping_timeStep";
                }
            }

            public static string esri_mapping_timePlayback
            {
                get
                {
                    return "esri_mapping_timePlayback";
                }
            }

            public static string esri_mapping_fullTime
            {
                get
                {
                    return "esri_mapping_fullTime";
                }
            }

            public static string esri_mapping_timeZoneGroup
            {
                get
                {
                    return "esri_mapping_timeZoneGroup";
                }
            }

            public static string esri_mapping_timeSnapping
            {
                get
                {
                    return "esri_mapping_timeSnapping";
                }
            }

            public static string esri_mapping_animation
            {
                get
                {
                    return "esri_mapping_animation";
                }
            }

            public static string esri_mapping_animationVisualization
            {
                get
                {
                    return "esri_mapping_animationVisualization";
                }
            }

            public static string esri_mapping_animationAppend
            {
                get
                {
                    return "esri_mapping_animationAppend";
                }
            }

            public static string esri_mapping_animationKeyframe
            {
                get
                {
                    return "esri_mapping_animationKeyframe";
                }
            }

            public static string esri_mapping_animationPlayback
            {
                get
                {
                    return "esri_mapping_animationPlayback";
                }
            }
        }
    }
}
