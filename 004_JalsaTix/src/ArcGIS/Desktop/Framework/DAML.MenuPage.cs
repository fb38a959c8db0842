using System;
using ArcGIS.Desktop.Framework.Threading.Tasks;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ArcGIS.Desktop.Framework
{
    public static partial class DAML
    {
        public static partial class Menu
        {
            /// <summary>Right-click context menu for features/rows in the Map pane. </summary>
            /// <image src="Map_mapContextMenu.png"/>
            public static string esri_mapping_mapContextMenu
            {
                // Each getter returns a literal equal to its own property name. Keep the two
                // identical, character for character, so a caller can find an id by name or by
                // value. String literals are interned, so every call returns the same instance.
                get { return "esri_mapping_mapContextMenu"; }
            }
            /// <summary>Right-click context menu for features/rows in the SceneView. </summary>
            /// <image src="Map_3d_mapContextMenu.png"/>
            public static string esri_mapping_3d_mapContextMenu
            {
                // This id differs from the 2D map context menu only by the "_3d" infix. Do not
                // swap the two when targeting the SceneView.
                get { return "esri_mapping_3d_mapContextMenu"; }
            }
            /// <summary>Right-click context menu for the section headings of layers in the 2d Map View. </summary>
            public static string esri_mapping_2DCategoryContextMenu
            {
                // The 2D and 3D category menus are separate ids. A command meant for both views
                // has to be registered against each one.
                get { return "esri_mapping_2DCategoryContextMenu"; }
            }
            /// <summary>Right-click context menu for the section headings of layers in the 3d Scene View.</summary>
            public static string esri_mapping_3DCategoryContextMenu
            {
                get { return "esri_mapping_3DCategoryContextMenu"; }
            }
            /// <summary>Right-click context menu for feature layers and raster layers in a Map Project item.</summary>
            /// <image src="Map_layerContextMenu.png"/>
            public static string esri_mapping_layerContextMenu
            {
                get { return "esri_mapping_layerContextMenu"; }
            }
            /// <summary>Right-click context menu for group subtype layers.</summary>
            /// <image src="Map_subtypeGroupLayerContextMenu.png"/>
            public static string esri_mapping_subtypeGroupLayerContextMenu
            {
                // The subtype group layer and the subtype value layer have separate menus. Adding
                // to one does not add to the other.
                get { return "esri_mapping_subtypeGroupLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for subtype value layers.</summary>
            /// <image src="Map_subtypeValueLayerContextMenu.png"/>
            public static string esri_mapping_subtypeValueLayerContextMenu
            {
                get { return "esri_mapping_subtypeValueLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for scene layers in a Map Project item.</summary>
            /// <image src="Map_sceneLayerContextMenu.png"/>
            public static string esri_mapping_scenelayerContextMenu
            {
                // "scenelayer" is all lowercase here, while the other layer menus use camel case.
                // The host matches the exact casing, so copy it as written.
                get { return "esri_mapping_scenelayerContextMenu"; }
            }
            /// <summary>Right-click context menu for integrated mesh in a Map Project item.</summary>
            /// <image src="Map_integratedMeshContextMenu.png"/>
            public static string esri_mapping_integratedMeshContextMenu
            {
                get { return "esri_mapping_integratedMeshContextMenu"; }
            }
            /// <summary>Right-click context menu for group layers in a Map Project item.</summary>
            /// <image src="Map_groupLayerContextMenu.png"/>
            public static string esri_mapping_groupLayerContextMenu
            {
                get { return "esri_mapping_groupLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for KML layers in a Map Project item.</summary>
            /// <image src="Map_kmlLayerContextMenu.png"/>
            public static string esri_mapping_kmlLayerContextMenu
            {
                get { return "esri_mapping_kmlLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the OGC API Vector Tiles layer in a Map Project item. </summary>
            /// <image src="Map_vectorTilesLayerContextMenu.png"/>
            public static string esri_mapping_vectorTilesLayerContextMenu
            {
                get { return "esri_mapping_vectorTilesLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for KML features/rows in the Map pane. </summary>
            /// <image src="Map_kmlFeatureContextMenu.png"/>
            public static string esri_mapping_kmlFeatureContextMenu
            {
                get { return "esri_mapping_kmlFeatureContextMenu"; }
            }
            /// <summary>Right-click context menu for KML features/rows in the Map pane.</summary>
            public static string esri_mapping_kmlNonGeographicFeatureContextMenu
            {
                // This shares its summary with the KML feature menu above but is a different id.
                // Choose between the two by the id, not by the description.
                get { return "esri_mapping_kmlNonGeographicFeatureContextMenu"; }
            }
            /// <summary>Right-click context menu for service layers in a Map Project item.</summary>
            /// <image src="Map_serviceLayerContextMenu.png"/>
            public static string esri_mapping_serviceLayerContextMenu
            {
                get { return "esri_mapping_serviceLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for Network Analyst layers in a Map Project item.</summary>
            /// <image src="Map_naLayerContextMenu.png"/>
            public static string esri_mapping_naLayerContextMenu
            {
                get { return "esri_mapping_naLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for network dataset layers in a Map Project item.</summary>
            /// <image src="Map_networkDatasetLayerContextMenu.png"/>
            public static string esri_mapping_networkDatasetLayerContextMenu
            {
                get { return "esri_mapping_networkDatasetLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for utility network layers in a Map Project item.</summary>
            /// <image src="Map_utilityNetworkLayerContextMenu.png"/>
            public static string esri_mapping_utilityNetworkLayerContextMenu
            {
                get { return "esri_mapping_utilityNetworkLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for network diagram layers in a Map Project item.</summary>
            /// <image src="Map_networkDiagramLayerContextMenu.png"/>
            public static string esri_mapping_networkDiagramLayerContextMenu
            {
                get { return "esri_mapping_networkDiagramLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for TIN layers in a Map Project item.</summary>
            /// <image src="Map_tinLayerContextMenu.png"/>
            public static string esri_mapping_tinLayerContextMenu
            {
                get { return "esri_mapping_tinLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for dataset layers in a Map Project item.</summary>
            /// <image src="Map_lasDatasetLayerContextMenu.png"/>
            public static string esri_mapping_lasDatasetLayerContextMenu
            {
                // The summary says "dataset layers", but the returned id is the LAS dataset one.
                // Go by the id.
                get { return "esri_mapping_lasDatasetLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for point cloud layers in a Map Project item.</summary>
            /// <image src="Map_pointCloudLayerContextMenu.png"/>
            public static string esri_mapping_pointCloudLayerContextMenu
            {
                get { return "esri_mapping_pointCloudLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for standalone table in a Map Project item.</summary>
            /// <image src="Map_standaloneTableContextMenu.png"/>
            public static string esri_mapping_standaloneTableContextMenu
            {
                get { return "esri_mapping_standaloneTableContextMenu"; }
            }
            /// <summary>Right-click context menu for standalone videos in a Map Project item.</summary>
            public static string esri_mapping_standaloneVideoContextMenu
            {
                get { return "esri_mapping_standaloneVideoContextMenu"; }
            }
            /// <summary>Right-click context menu for data source pane data tables.</summary>
            /// <image src="Map_dataSource.png"/>
            public static string esri_mapping_dataSourceContextMenu
            {
                get { return "esri_mapping_dataSourceContextMenu"; }
            }
            /// <summary>Right-click context menu for display filters in the Contents pane. </summary>
            public static string esri_mapping_tocFilterMenu
            {
                // This is a Contents pane menu, not a Map pane menu, even though it has the
                // mapping prefix.
                get { return "esri_mapping_tocFilterMenu"; }
            }
            /// <summary>Right-click context menu for the sub-layers of raster layers in a Map Project item.</summary>
            /// <image src="Map_rasterLayerContextMenu.png"/>
            public static string esri_mapping_rasterLayerContextMenu
            {
                get { return "esri_mapping_rasterLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for image service layers in a Map Project item.</summary>
            /// <image src="Map_imageServiceLayerContextMenu.png"/>
            public static string esri_mapping_imageServiceLayerContextMenu
            {
                get { return "esri_mapping_imageServiceLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the sub-layers of mosaic layers in a Map Project item.</summary>
            /// <image src="Map_mosaicLayerContextMenu.png"/>
            public static string esri_mapping_mosaicLayerContextMenu
            {
                get { return "esri_mapping_mosaicLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the footprint sub-layer of mosaic layers in a Map Project item. </summary>
            /// <image src="Map_mosaicFootprintSubLayerContextMenu.png"/>
            public static string esri_mapping_mosaicFootprintSubLayerContextMenu
            {
                // The footprint, boundary, seamline and preview sub-layers of a mosaic each have
                // their own menu id. A command for all of them must list all four.
                get { return "esri_mapping_mosaicFootprintSubLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the boundary sub-layers of mosaic layers in a Map Project item. </summary>
            /// <image src="Map_mosaicBoundarySubLayerContextMenu.png"/>
            public static string esri_mapping_mosaicBoundarySubLayerContextMenu
            {
                get { return "esri_mapping_mosaicBoundarySubLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the seamline sub-layers of mosaic layers in a Map Project item.</summary>
            /// <image src="Map_mosaicSeamlineSubLayerContextMenu.png"/>
            public static string esri_mapping_mosaicSeamlineSubLayerContextMenu
            {
                get { return "esri_mapping_mosaicSeamlineSubLayerContextMenu"; }
            }
            /// <summary>Right-click context menu for the preview sub-layers of image service layers in a Map Project item.</summary>
            /// <image src="Map_mosaicPreviewSubLayerContextMenu.png"/>
            public static string esri_mapping_mosaicPreviewSubLayerContextMenu
            {
                // The summary speaks of image service layers while the id names mosaic preview.
                // The returned string is what counts.
                get { return "esri_mapping_mosaicPreviewSubLayerContextMenu"; }
            }
            /// <summary>Sub menu for "Create Raster Selection" that contains "By Polygon" and "By Circle" </summary>
            public static string esri_mapping_rasterSelectionSubMenu
            {
                // This is a sub-menu id, not a top-level context menu. It is only reached through
                // the menu that hosts it.
                get { return "esri_mapping_rasterSelectionSubMenu"; }
            }
            /// <summary>
            /// Sub menu for setting the layer depth priority on the selection
            /// </summary>
            public static string esri_mapping_layerDepthPrioritySubMenu
            {
                // This is also a sub-menu, reached from the selection context and not opened on
                // its own.
                get { return "esri_mapping_layerDepthPrioritySubMenu"; }
            }
            /// <summary>Sub Menu for "Selection" that contains "Zoom To Selected", "Clear Selection", etc. </summary>
            /// <image src="Selection_subMenu.png"/>
            public static string esri_mapping_selectionSubMenu
            {
                get { return "esri_mapping_selectionSubMenu"; }
            }
            /// <summary>
            /// Sub Menu for scenelayer
            /// </summary>
            public static string esri_mapping_sceneLayer_selectionSubMenu
            {
                // Scene layers use their own selection sub-menu, separate from the general
                // selection sub-menu.
                get { return "esri_mapping_sceneLayer_selectionSubMenu"; }
            }
            /// <summary>
            /// Sub Menu for integrated mesh
            /// </summary>
            public static string esri_mapping_integratedMeshsceneLayer_selectionSubMenu
            {
                // "integratedMeshsceneLayer" keeps a lowercase "s" in the middle. Copy it exactly
                // when matching.
                get { return "esri_mapping_integratedMeshsceneLayer_selectionSubMenu"; }
            }
            /// <summary>Right-click context menu for selecting features/rows in the Map pane.</summary>
            public static string esri_mapping_selection2DContextMenu
            {
                // The 2D and 3D selection menus are separate ids, like the map context menus
                // above.
                get { return "esri_mapping_selection2DContextMenu"; }
            }
            /// <summary>Right-click context menu for selecting features/rows in the SceneView.</summary>
            public static string esri_mapping_selection3DContextMenu
            {
                get { return "esri_mapping_selection3DContextMenu"; }
            }
            /// <summary>Right-click context menu for features in the SceneView.</summary>
            public static string esri_mapping_popupToolContextMenu
            {
                // The summary names the SceneView, but the id has no 3D marker. Rely on the id.
                get { return "esri_mapping_popupToolContextMenu"; }
            }
            /// <summary>Sub-menu on the Raster Pane that provides band combination selection options for multi-band rasters. </summary>
            /// <image src="Map_bandCombinationMenu.png"/>
            public static string esri_mapping_bandCombinationMenu
            {
                get { return "esri_mapping_bandCombinationMenu"; }
            }
            /// <summary>Right-click context menu on the Map pane that provides options for storing and restoring 2D design views. </summary>
            /// <image src="Map_designViewMenu.png"/>
            public static string esri_mapping_designViewMenu
            {
                get { return "esri_mapping_designViewMenu"; }
            }
            /// <summary>Right-click context menu in the Contents pane to create a sub-menu for a label class.</summary>
            public static string esri_mapping_labelClassMenu
            {
                get { return "esri_mapping_labelClassMenu"; }
            }
            /// <summary>Right-click context menu to paste format into a given label class.</summary>
            public static string esri_mapping_labelClassPasteMenu
            {
                get { return "esri_mapping_labelClassPasteMenu"; }
            }
            /// <summary>Right-click context menu for annotation sub layers in a Map Project item.</summary>
            /// <image src="Map_annotationSubLayerContextMenu.png"/>
            public static string esri_mapping_annotationSubLayerContextMenu
            {
                get { return "esri_mapping_annotationSubLayerContextMenu"; }
            }
            /// <summary>Right-click context menu on the locate candidate results tables.</summary>
            public static string esri_mapping_locatecandidate_menu
            {
                // Some menu ids end in "_menu" rather than "Menu". The suffix is part of the id
                // and must match exactly.
                get { return "esri_mapping_locatecandidate_menu"; }
            }
            /// <summary>Right-click context menu for a layer candidate in the Map pane.</summary>
            public static string esri_mapping_layercandidate_menu
            {
                get { return "esri_mapping_layercandidate_menu"; }
            }
            /// <summary>Right-click context menu on geocode result table.</summary>
            public static string esri_mapping_geocodetable_menu
            {
                get { return "esri_mapping_geocodetable_menu"; }
            }
            /// <summary>Right-click context menu for a exploratory analysis with "Line of sight" in the Map pane</summary>
            public static string esri_mapping_exploratoryLOSMenu
            {
                get { return "esri_mapping_exploratoryLOSMenu"; }
            }
            /// <summary>Right-click context menu on viewshed result graphic layer in the Map pane.</summary>
            public static string esri_mapping_exploratoryViewDomeMenu
            {
                get { return "esri_mapping_exploratoryViewDomeMenu"; }
            }
            /// <summary>Right-click context menu for the exploratory analysis "Viewshed" tool.</summary>
            public static string esri_mapping_exploratoryViewshedMenu
            {
                get { return "esri_mapping_exploratoryViewshedMenu"; }
            }
            /// <summary>Insert Project Item menu.</summary>
            /// <image src="Tasks_insertProjectItemMenu.png"/>
            public static string esri_task_insertMenu
            {
                // From here on, the ids use the task and task assistant prefixes rather than the
                // mapping prefix.
                get { return "esri_task_insertMenu"; }
            }
            /// <summary>Context menu for the folder containing the file associated with an open project.</summary>
            /// <image src="TaskAssistantFileContainerContextMenu.png"/>
            public static string TaskAssistantFileContainerContextMenu
            {
                // This id and the two after it have no "esri_" prefix, unlike the rest of the
                // class. Do not add one when comparing.
                get { return "TaskAssistantFileContainerContextMenu"; }
            }
            /// <summary>Context menu for the items a task assistant project.</summary>
            public static string TaskAssistantProjectItemContextMenu
            {
                get { return "TaskAssistantProjectItemContextMenu"; }
            }
            /// <summary>Context menu for the file associated with an open project.</summary>
            public static string TaskAssistantFileItemContextMenu
            {
                get { return "TaskAssistantFileItemContextMenu"; }
            }
            /// <summary>The main burger menu for a TaskAssistant project.</summary>
            /// <image src="TaskAssistant_mainBurgerMenu.png"/>
            public static string esri_taskassistant_BurgerMenu
            {
                get { return "esri_taskassistant_BurgerMenu"; }
            }
            /// <summary>The burger menu for TaskAssistant/WordFlow Inspector pane.</summary>
            /// <image src="TaskAssistant_DesignerBurgerMenu.png"/>
            public static string esri_taskassistant_DesignerBurgerMenu
            {
                get { return "esri_taskassistant_DesignerBurgerMenu"; }
            }
            /// <summary>Project items pane new context menu.</summary>
            /// <image src="Tasks_ProjectItemsContextMenu.png"/>
            public static string esri_tasks_NewContextMenu
            {
                get { return "esri_tasks_NewContextMenu"; }
            }
            /// <summary>Item context menu for items in project items pane or 'esri_tasks_NewContextMenu'.</summary>
            public static string esri_tasks_ShareProjectItemContextMenu
            {
                // The summary ties this item menu to the project items pane and to
                // esri_tasks_NewContextMenu. Both are ids defined in this class.
                get { return "esri_tasks_ShareProjectItemContextMenu"; }
            }
            /// <summary>Context menu in the TaskAssistant//WordFlow Inspector Pane.</summary>
            /// <image src="TaskAssistant_DesignerContextMenu.png"/>
            public static string esri_taskassistant_DesignerContextMenu
            {
                // The designer variant is a separate id from the plain task assistant context menu
                // below it.
                get { return "esri_taskassistant_DesignerContextMenu"; }
            }
            /// <summary>Worksteps pane context menu.</summary>
            /// <image src="TaskAssistant_ContextMenu.png"/>
            public static string esri_taskassistant_ContextMenu
            {
                get { return "esri_taskassistant_ContextMenu"; }
            }
            /// <summary>Task Outline context menu.</summary>
            /// <image src="Tasks_ContextMenu.png"/>
            public static string esri_tasks_ContentsContextMenu
            {
                get { return "esri_tasks_ContentsContextMenu"; }
            }
            /// <summary>Task Outline of the TaskAssistant/WordFlow Inspector Pane context menu.</summary>
            public static string esri_taskassistant_DesignerContentsContextMenu
            {
                // This is the designer counterpart of esri_tasks_ContentsContextMenu, with a
                // different prefix.
                get { return "esri_taskassistant_DesignerContentsContextMenu"; }
            }
            /// <summary>New items context menu for WorkFlow Manager Classic Project, Workflow folder and all sub-folder except the Job Favorites and Jobs folders.</summary>
            /// <image src="workflow_newworkflowFolderContextMenu.png"/>
            public static string esri_workflow_workflowFolderContextMenu
            {
                // The summary excludes the Job Favorites and Jobs folders. This id does not cover
                // those folders.
                get { return "esri_workflow_workflowFolderContextMenu"; }
            }
            /// <summary>Export menu for WorkFlow Manager DAML.</summary>
            public static string esri_workflow_exportMenu
            {
                get { return "esri_workflow_exportMenu"; }
            }
            /// <summary>Workflow Diagram context Menu.</summary>
            /// <image src="workflow_workflowDiagramContextMenu.png"/>
            public static string esri_workflow_workflowDiagramContextMenu
            {
                get { return "esri_workflow_workflowDiagramContextMenu"; }
            }
            /// <summary>WorkFlow Manager Classic Project create job context menu.</summary>
            public static string esri_workflow_createJobContextMenu
            {
                get { return "esri_workflow_createJobContextMenu"; }
            }
            /// <summary>WorkFlow Manager classic Project create job from favorites context menu.</summary>
            public static string esri_workflow_createJobFavContextMenu
            {
                // Creating a job and creating a job from favorites use separate menu ids.
                get { return "esri_workflow_createJobFavContextMenu"; }
            }
        }
        /// <summary>
        /// Unlike Menu and State, this class is not partial, so other files cannot add page ids to
        /// it. New pages must be added here.
        /// </summary>
        public static class Page
        {
            /// <summary>Topology define page for create topology geoprocessing tool.</summary>
            public static string esri_catalog_createTopologyDefinePage
            {
                // The create topology tool has three pages: define, add rules, summary. Each has
                // its own id.
                get { return "esri_catalog_createTopologyDefinePage"; }
            }
            /// <summary>Topology Add Rules page for create topology geoprocessing tool.</summary>
            public static string esri_catalog_createTopologyAddRulesPage
            {
                get { return "esri_catalog_createTopologyAddRulesPage"; }
            }
            /// <summary>Topology summary page for create topology geoprocessing tool.</summary>
            public static string esri_catalog_createTopologySummaryPage
            {
                get { return "esri_catalog_createTopologySummaryPage"; }
            }
            /// <summary>Source properties page in the fatures classes properties window.</summary>
            public static string esri_catalog_featureClassSourcePropertyPage
            {
                // Feature class pages and table pages are parallel sets with separate ids. A page
                // for both needs both ids.
                get { return "esri_catalog_featureClassSourcePropertyPage"; }
            }
            /// <summary>Index properties page in the features classes properties window.</summary>
            public static string esri_catalog_featureClassIndexPropertyPage
            {
                get { return "esri_catalog_featureClassIndexPropertyPage"; }
            }
            /// <summary>Relationships properties page in the features classes properties window.</summary>
            public static string esri_catalog_featureClassRelationshipsPropertyPage
            {
                get { return "esri_catalog_featureClassRelationshipsPropertyPage"; }
            }
            /// <summary>General properties page in the relationship classes properties window.</summary>
            public static string esri_catalog_relationshipClassGeneralPropertyPage
            {
                get { return "esri_catalog_relationshipClassGeneralPropertyPage"; }
            }
            /// <summary>Rules properties page in the relationship classes properties window.</summary>
            public static string esri_catalog_relationshipClassRulesPropertyPage
            {
                get { return "esri_catalog_relationshipClassRulesPropertyPage"; }
            }
            /// <summary>Source properties page in the tables (object class) properties window.</summary>
            public static string esri_catalog_tableSourcePropertyPage
            {
                get { return "esri_catalog_tableSourcePropertyPage"; }
            }
            /// <summary>Index properties page in the tables (object class) properties window.</summary>
            public static string esri_catalog_tableIndexPropertyPage
            {
                get { return "esri_catalog_tableIndexPropertyPage"; }
            }
            /// <summary>Relationships properties page in the tables (object class) properties window.</summary>
            public static string esri_catalog_tableRelationshipsPropertyPage
            {
                get { return "esri_catalog_tableRelationshipsPropertyPage"; }
            }
            /// <summary>Database connection properties page.</summary>
            public static string esri_catalog_databasePropertiesPropertyPage
            {
                get { return "esri_catalog_databasePropertiesPropertyPage"; }
            }
            /// <summary>General properties page in a network diagram properties window.</summary>
            public static string esri_catalog_networkDiagramPropertiesPropertyPage
            {
                get { return "esri_catalog_networkDiagramPropertiesPropertyPage"; }
            }
            /// <summary>General properties page in a feature dataset properties window.</summary>
            public static string esri_catalog_featureDatasetGeneralPropertyPage
            {
                get { return "esri_catalog_featureDatasetGeneralPropertyPage"; }
            }
            /// <summary>General properties page in a network dataset properties window.</summary>
            public static string esri_catalog_networkDatasetGeneralPropertyPage
            {
                get { return "esri_catalog_networkDatasetGeneralPropertyPage"; }
            }
            /// <summary>Travel attributes properties page in a network dataset properties window.</summary>
            public static string esri_catalog_networkDatasetTravelAttributesPropertyPage
            {
                get { return "esri_catalog_networkDatasetTravelAttributesPropertyPage"; }
            }
            /// <summary>General properties page in a topology properties window.</summary>
            public static string esri_catalog_topologyGeneralPropertyPage
            {
                get { return "esri_catalog_topologyGeneralPropertyPage"; }
            }
            /// <summary>Fabrics class page in a topology properties window.</summary>
            public static string esri_catalog_topologyFeatureClassesPropertyPage
            {
                get { return "esri_catalog_topologyFeatureClassesPropertyPage"; }
            }
            /// <summary>Rules properties page in a topology properties window.</summary>
            public static string esri_catalog_topologyRulesPropertyPage
            {
                get { return "esri_catalog_topologyRulesPropertyPage"; }
            }
            /// <summary>Errors properties page in a topology properties window.</summary>
            public static string esri_catalog_topologyErrorsPropertyPage
            {
                get { return "esri_catalog_topologyErrorsPropertyPage"; }
            }
            /// <summary>General properties page in the LAS dataset properties dialog box.</summary>
            public static string esri_catalog_lasDatasetGeneralPropertyPage
            {
                get { return "esri_catalog_lasDatasetGeneralPropertyPage"; }
            }
            /// <summary>hidden page.</summary>
            public static string esri_catalog_lasDatasetStatisticsPropertyPage
            {
                // The summary marks this page as hidden. The id is still returned like any other.
                get { return "esri_catalog_lasDatasetStatisticsPropertyPage"; }
            }
            /// <summary>LAS Files properties page in the LAS dataset properties dialog box.</summary>
            public static string esri_catalog_lasFilesPropertyPage
            {
                get { return "esri_catalog_lasFilesPropertyPage"; }
            }
            /// <summary>Specify the surface constraints properties page for the LAS dataset.</summary>
            public static string esri_catalog_lasDatasetSurfaceConstraintsPropertyPage
            {
                get { return "esri_catalog_lasDatasetSurfaceConstraintsPropertyPage"; }
            }
            /// <summary>Project options properties page.</summary>
            public static string esri_core_ProjectOptionsPropertyPage
            {
                // Project options and application options are different pages, even though both
                // are core option pages.
                get { return "esri_core_ProjectOptionsPropertyPage"; }
            }
            /// <summary>Application options properties page.</summary>
            public static string esri_core_ApplicationOptionsPropertyPage
            {
                get { return "esri_core_ApplicationOptionsPropertyPage"; }
            }
            /// <summary>Language Settings properties page.</summary>
            public static string esri_core_LanguagePropertyPage
            {
                get { return "esri_core_LanguagePropertyPage"; }
            }
            /// <summary>Customize properties page.</summary>
            public static string esri_mapping_customizePropertyPage
            {
                get { return "esri_mapping_customizePropertyPage"; }
            }
            /// <summary>Editing options properties page.</summary>
            public static string esri_editing_editingPropertyPage
            {
                get { return "esri_editing_editingPropertyPage"; }
            }
            /// <summary>Grid properties page.</summary>
            public static string esri_editing_GridPropertyPage
            {
                // "Grid" is capitalised here, while the neighbouring editing pages start in
                // lowercase. The casing is part of the id.
                get { return "esri_editing_GridPropertyPage";}
            }
            /// <summary>General page for template property page.</summary>
            public static string esri_editing_generalTemplatePropertyPage
            {
                // The template property pages share the "TemplatePropertyPage" suffix. The
                // general, tools, attributes, annotation, builders, features and relationships
                // pages each have their own id.
                get { return "esri_editing_generalTemplatePropertyPage"; }
            }
            /// <summary>Tools page for template property page.</summary>
            public static string esri_editing_toolsTemplatePropertyPage
            {
                get { return "esri_editing_toolsTemplatePropertyPage"; }
            }
            /// <summary>Semantics (Attributes) page for template property page.</summary>
            public static string esri_editing_attributesTemplatePropertyPage
            {
                get { return "esri_editing_attributesTemplatePropertyPage"; }
            }
            /// <summary>Annotation page for template property page.</summary>
            public static string esri_editing_annotationTemplatePropertyPage
            {
                get { return "esri_editing_annotationTemplatePropertyPage"; }
            }
            /// <summary>Builders page for template property page.</summary>
            public static string esri_editing_buildersTemplatePropertyPage
            {
                get { return "esri_editing_buildersTemplatePropertyPage"; }
            }
            /// <summary>Features page for template property page.</summary>
            public static string esri_editing_featuresTemplatePropertyPage
            {
                get { return "esri_editing_featuresTemplatePropertyPage"; }
            }
            /// <summary>Relationships page for template property page.</summary>
            public static string esri_editing_relationshipsTemplatePropertyPage
            {
                get { return "esri_editing_relationshipsTemplatePropertyPage"; }
            }
            /// <summary>Geoprocessing options properties page.</summary>
            public static string esri_geoprocessing_optionsPropertyPage
            {
                get { return "esri_geoprocessing_optionsPropertyPage"; }
            }
            /// <summary>General properties page in the Geoprocessing properties window.</summary>
            public static string esri_geoprocessing_ToolGeneralPage
            {
                // These geoprocessing pages use "Page" rather than "PropertyPage" at the end.
                // Match the suffix exactly.
                get { return "esri_geoprocessing_ToolGeneralPage"; }
            }
            /// <summary>Parameters properties page in the Geoprocessing properties window.</summary>
            public static string esri_geoprocessing_ToolParametersPage
            {
                get { return "esri_geoprocessing_ToolParametersPage"; }
            }
            /// <summary>Script tool validation page in the Geoprocessing properties window.</summary>
            public static string esri_geoprocessing_scriptToolValidationPage
            {
                get { return "esri_geoprocessing_scriptToolValidationPage"; }
            }
            /// <summary>Toolbox properties page in the Geoprocessing properties window.</summary>
            public static string esri_geoprocessing_toolboxPropertiesPage
            {
                get { return "esri_geoprocessing_toolboxPropertiesPage"; }
            }
            /// <summary>General properties page for ETL tool.</summary>
            public static string esri_dataInterop_ETLToolGeneralPage
            {
                get { return "esri_dataInterop_ETLToolGeneralPage"; }
            }
            /// <summary>Page Query properties page.</summary>
            public static string esri_layouts_pageQueryPage
            {
                get { return "esri_layouts_pageQueryPage"; }
            }
            /// <summary>General page under Display section of Layout properties.</summary>
            public static string esri_layouts_layoutPage
            {
                // The layout page and the layout general page are different ids. The summaries
                // place them under different sections.
                get { return "esri_layouts_layoutPage"; }
            }
            /// <summary>General page under Layout section of Layout properties.</summary>
            public static string esri_layouts_layoutGeneralPage
            {
                get { return "esri_layouts_layoutGeneralPage"; }
            }
            /// <summary>Layout section of Layout properties.</summary>
            public static string esri_layouts_layoutSetupPage
            {
                get { return "esri_layouts_layoutSetupPage"; }
            }
            /// <summary>Page layout Map Series properties page.</summary>
            public static string esri_layouts_mapSeriesPage
            {
                get { return "esri_layouts_mapSeriesPage"; }
            }
            /// <summary>Map frame properties view page.</summary>
            public static string esri_layouts_mapFrameViewPage
            {
                // The map frame view page is a layout page, not a mapping page, despite what it
                // shows.
                get { return "esri_layouts_mapFrameViewPage";}
            }
            /// <summary>Default browsing tools (navigation) in the map scene.</summary>
            public static string esri_mapping_mapSceneDefaultsPage
            {
                get { return "esri_mapping_mapSceneDefaultsPage"; }
            }
            /// <summary>Navigation Default Browsing tools properties page.</summary>
            public static string esri_mapping_navigationPropertyPage
            {
                get { return "esri_mapping_navigationPropertyPage"; }
            }
            /// <summary>Selection properties page for defining symbology to use when displaying selected features.</summary>
            public static string esri_mapping_selectionPropertyPage
            {
                get { return "esri_mapping_selectionPropertyPage"; }
            }
            /// <summary>Default application settings for the display.</summary>
            public static string esri_mapping_applicationDisplayPropertyPage
            {
                get { return "esri_mapping_applicationDisplayPropertyPage"; }
            }
            /// <summary>Defines the display properties for the CAD file.</summary>
            public static string esri_mapping_CadOptionsPropertyPage
            {
                get { return "esri_mapping_CadOptionsPropertyPage"; }
            }
            /// <summary>Units properties page.</summary>
            public static string esri_mapping_unitsPropertyPage
            {
                get { return "esri_mapping_unitsPropertyPage"; }
            }
            /// <summary>Layer properties.</summary>
            /// <image src="Map_generalLayerPropertyPage.png"/>
            public static string esri_mapping_generalLayerPropertyPage
            {
                get { return "esri_mapping_generalLayerPropertyPage"; }
            }
            /// <summary>Description properties page for layers.</summary>
            /// <image src="Map_descriptionPropertyPage.png"/>
            public static string esri_mapping_descriptionPropertyPage
            {
                get { return "esri_mapping_descriptionPropertyPage"; }
            }
            /// <summary>Source properties page for feature layers.</summary>
            /// <image src="Map_featureLayerSourcePropertyPage.png"/>
            public static string esri_mapping_layerSourcePropertyPage
            {
                get { return "esri_mapping_layerSourcePropertyPage"; }
            }
            /// <summary>Elevation properties page for layers.</summary>
            /// <image src="Map_layerElevationPropertyPage.png"/>
            public static string esri_mapping_layerElevationPropertyPage
            {
                get { return "esri_mapping_layerElevationPropertyPage"; }
            }
            /// <summary>Selection properties page for layers.</summary>
            /// <image src="Map_featureLayerSelectionPropertyPage.png"/>
            public static string esri_mapping_layerSelectionPropertyPage
            {
                get { return "esri_mapping_layerSelectionPropertyPage"; }
            }
            /// <summary>Display properties page for feature layers.</summary>
            /// <image src="Map_featureLayerDisplayPropertyPage.png"/>
            public static string esri_mapping_layerDisplayPropertyPage
            {
                get { return "esri_mapping_layerDisplayPropertyPage"; }
            }
            /// <summary>Cache properties page for map image and map tile layers.</summary>
            /// <image src="Map_layerCachePropertyPage.png"/>
            public static string esri_mapping_layerCachePropertyPage
            {
                get { return "esri_mapping_layerCachePropertyPage"; }
            }
            /// <summary>Definition query properties page for all layers supporting definition queries.</summary>
            /// <image src="Map_layerDefintionQueryPage.png"/>
            public static string esri_mapping_layerDefintionQueryPage
            {
                // The id keeps this exact spelling. A corrected spelling would not match.
                get { return "esri_mapping_layerDefintionQueryPage"; }
            }
            /// <summary>Time properties page for layers.</summary>
            /// <image src="Map_layerTimePage.png"/>
            public static string esri_mapping_layerTimePage
            {
                get { return "esri_mapping_layerTimePage"; }
            }
            /// <summary>Range properties page for layers.</summary>
            /// <image src="Map_layerRangePage.png"/>
            public static string esri_mapping_layerRangePage
            {
                get { return "esri_mapping_layerRangePage"; }
            }
            /// <summary>Indexes properties page for feature layers.</summary>
            /// <image src="Map_featureLayerIndexesPropertyPage.png"/>
            public static string esri_mapping_layerIndexesPropertyPage
            {
                get { return "esri_mapping_layerIndexesPropertyPage"; }
            }
            /// <summary>Joins properties page for feature layers, mosaic layers and standalone tables. </summary>
            /// <image src="Map_featureLayerJoinsPropertyPage.png"/>
            public static string esri_mapping_joinsPropertyPage
            {
                // Joins for layers and joins for standalone tables are also exposed as separate
                // ids, further down.
                get { return "esri_mapping_joinsPropertyPage"; }
            }
            /// <summary>Relates properties page for feature layers and standalone tables. </summary>
            /// <image src="Map_featureLayerRelatesPropertyPage.png"/>
            public static string esri_mapping_relatesPropertyPage
            {
                get { return "esri_mapping_relatesPropertyPage"; }
            }
            /// <summary>Parameter properties page for stream layers.</summary>
            /// <image src="Map_queryParametersPropertyPage.png"/>
            public static string esri_mapping_queryParametersPropertyPage
            {
                // The summary refers to stream layers, although the id only says query parameters.
                get { return "esri_mapping_queryParametersPropertyPage"; }
            }
            /// <summary>WFS specific properties page for OGC feature layers. </summary>
            public static string esri_mapping_wfsPropertyPage
            {
                get { return "esri_mapping_wfsPropertyPage"; }
            }
            /// <summary>General properties page for locators in the map. </summary>
            public static string esri_mapping_LocatorGeneralPropertyPage
            {
                get { return "esri_mapping_LocatorGeneralPropertyPage"; }
            }
            /// <summary>Reference data properties page for locators in the map. </summary>
            /// <image src="Map_locatorReferenceDataTablesPropertyPage.png" />
            public static string esri_mapping_locatorReferenceDataTablesPropertyPage
            {
                get { return "esri_mapping_locatorReferenceDataTablesPropertyPage"; }
            }
            /// <summary>Place name aliases properties page for locators in the map.</summary>
            /// <image src="Map_locatorPlaceNameAliasTablePropertyPage.png"/>
            public static string esri_mapping_locatorPlaceNameAliasTablePropertyPage
            {
                get { return "esri_mapping_locatorPlaceNameAliasTablePropertyPage"; }
            }
            /// <summary>Input address field settings properties page for locators in the map. </summary>
            public static string esri_mapping_locatorInputAddressFieldsPropertyPage
            {
                get { return "esri_mapping_locatorInputAddressFieldsPropertyPage"; }
            }
            /// <summary>Outputs properties page for locators in the map.</summary>
            public static string esri_mapping_locatorOutputsPropertyPage
            {
                get { return "esri_mapping_locatorOutputsPropertyPage"; }
            }
            /// <summary>Geocoding options properties page for locators in the map.</summary>
            public static string esri_mapping_locatorGeocodingOptionsPropertyPage
            {
                get { return "esri_mapping_locatorGeocodingOptionsPropertyPage"; }
            }
            /// <summary>Performance properties page for locators in the map.</summary>
            public static string esri_mapping_locatorPerformancePropertyPage
            {
                get { return "esri_mapping_locatorPerformancePropertyPage"; }
            }
            /// <summary>General properties page for composite locators in the map. </summary>
            public static string esri_mapping_CompositeLocatorGeneralPropertyPage
            {
                // The composite locator pages mirror the plain locator pages with a "Composite"
                // prefix. Each is its own id.
                get { return "esri_mapping_CompositeLocatorGeneralPropertyPage"; }
            }
            /// <summary>Input address properties page for composite locators in the map. </summary>
            public static string esri_mapping_CompositeLocatorInputAddressFieldsPropertyPage
            {
                get { return "esri_mapping_CompositeLocatorInputAddressFieldsPropertyPage"; }
            }
            /// <summary>Input mapping properties page for composite locators in the map. </summary>
            public static string esri_mapping_CompositeLocatorInputMappingPropertyPage
            {
                get { return "esri_mapping_CompositeLocatorInputMappingPropertyPage"; }
            }
            /// <summary>Outputs properties page for composite locators in the map. </summary>
            public static string esri_mapping_CompositeLocatorOutputsPropertyPage
            {
                get { return "esri_mapping_CompositeLocatorOutputsPropertyPage"; }
            }
            /// <summary>Performance properties page for composite locators in the map.  </summary>
            public static string esri_mapping_CompositeLocatorPerformancePropertyPage
            {
                get { return "esri_mapping_CompositeLocatorPerformancePropertyPage"; }
            }
            /// <summary>Editable Display Properties For Subtype Layers.</summary>
            public static string esri_mapping_subtypeLayersPropertyPage
            {
                get { return "esri_mapping_subtypeLayersPropertyPage"; }
            }
            /// <summary>Display properties for dynamic services and dynamic layers.</summary>
            /// <image src="Map_dynamicServiceLayerDisplayPropertyPage.png"/>
            public static string esri_mapping_dynamicServiceLayerDisplayPropertyPage
            {
                get { return "esri_mapping_dynamicServiceLayerDisplayPropertyPage"; }
            }
            /// <summary>WMS layer visibility properties page for WMS layers.</summary>
            /// <image src="Map_WMSLayersPropertyPage.png"/>
            public static string esri_mapping_WMSLayersPropertyPage
            {
                get { return "esri_mapping_WMSLayersPropertyPage"; }
            }
            /// <summary>Tile service configuration properties page for tiled services and map tile layers. </summary>
            /// <image src="Map_tiledServiceLayerConfigurationPropertyPage.png"/>
            public static string esri_mapping_tiledServiceLayerConfigurationPropertyPage
            {
                get { return "esri_mapping_tiledServiceLayerConfigurationPropertyPage"; }
            }
            /// <summary>General properties for standalone tables.</summary>
            /// <image src="Map_generalStandaloneTablePropertyPage.png"/>
            public static string esri_mapping_generalStandaloneTablePropertyPage
            {
                get { return "esri_mapping_generalStandaloneTablePropertyPage"; }
            }
            /// <summary>Source properties page for standalone tables.</summary>
            /// <image src="Map_standaloneTableSourcePropertyPage.png"/>
            public static string esri_mapping_standaloneTableSourcePropertyPage
            {
                get { return "esri_mapping_standaloneTableSourcePropertyPage"; }
            }
            /// <summary>Definition properties page for standalone tables.</summary>
            /// <image src="Map_standaloneTableDefinitionQueryPropertyPage.png"/>
            public static string esri_mapping_standaloneTableDefinitionQueryPropertyPage
            {
                get { return "esri_mapping_standaloneTableDefinitionQueryPropertyPage"; }
            }
            /// <summary>Indexes properties page for standalone tables.</summary>
            /// <image src="Map_standaloneTableIndexesPropertyPage.png"/>
            public static string esri_mapping_StandaloneTableIndexesPropertyPage
            {
                // "StandaloneTable" starts with a capital S here, unlike the other standalone
                // table pages. The casing is part of the id.
                get { return "esri_mapping_StandaloneTableIndexesPropertyPage"; }
            }
            /// <summary>Joins properties page for standalone tables.</summary>
            /// <image src="Map_standaloneTableJoinsPropertyPage.png"/>
            public static string esri_mapping_standaloneTableJoinsPropertyPage
            {
                get { return "esri_mapping_standaloneTableJoinsPropertyPage"; }
            }
            /// <summary>Relates properties page for standalone tables. </summary>
            /// <image src="Map_standaloneTableRelatesPropertyPage.png"/>
            public static string esri_mapping_standaloneTableRelatesPropertyPage
            {
                get { return "esri_mapping_standaloneTableRelatesPropertyPage"; }
            }
            /// <summary>Display properties page for standalone tables.</summary>
            /// <image src="Map_standaloneTableDisplayPropertyPage.png"/>
            public static string esri_mapping_standaloneTableDisplayPropertyPage
            {
                get { return "esri_mapping_standaloneTableDisplayPropertyPage"; }
            }
            /// <summary>Selection properties page for standalone tables.</summary>
            /// <image src="Map_standaloneSelectionPropertyPage.png"/>
            public static string esri_mapping_standaloneSelectionPropertyPage
            {
                get { return "esri_mapping_standaloneSelectionPropertyPage"; }
            }
            /// <summary>General properties for multiple standalone tables.</summary>
            /// <image src="Map_generalStandaloneTablePropertyPage.png"/>
            public static string esri_mapping_multiGeneralStandaloneTablePropertyPage
            {
                // This reuses the image of the single-table general page, but it is the
                // multi-table id. Do not mix the two up.
                get { return "esri_mapping_multiGeneralStandaloneTablePropertyPage"; }
            }
            /// <summary>General properties page for standalone videos. </summary>
            /// <image src="Map_standaloneVideoGeneralPropertyPage.png"/>
            public static string esri_mapping_generalStandaloneVideoPropertyPage
            {
                get { return "esri_mapping_generalStandaloneVideoPropertyPage"; }
            }
            /// <summary>General properties page for multiple standalone videos.</summary>
            /// <image src="Map_standaloneVideoGeneralPropertyPage.png"/>
            public static string esri_mapping_multiGeneralStandaloneVideoPropertyPage
            {
                // This is the multi-selection counterpart of the standalone video general page
                // above, sharing its image.
                get { return "esri_mapping_multiGeneralStandaloneVideoPropertyPage"; }
            }
            /// <summary>General properties page for maps.</summary>
            /// <image src="Map_mapGeneralPropertyPage.png"/>
            public static string esri_mapping_generalMapPropertyPage
            {
                get { return "esri_mapping_generalMapPropertyPage"; }
            }
            /// <summary>Custom full extent properties page for maps.</summary>
            public static string esri_mapping_customFullExtentMapPropertyPage
            {
                get { return "esri_mapping_customFullExtentMapPropertyPage"; }
            }
            /// <summary>Elevation surface properties page for maps.</summary>
            /// <image src="Map_elevationSurfacePropertyPage.png"/>
            public static string esri_mapping_elevationSurfacePropertyPage
            {
                get { return "esri_mapping_elevationSurfacePropertyPage"; }
            }
            /// <summary>Coordinate systems properties page for maps.</summary>
            /// <image src="Map_coordinateSystemPropertyPage.png"/>
            public static string esri_mapping_coordinateSystemPropertyPage
            {
                get { return "esri_mapping_coordinateSystemPropertyPage"; }
            }
            /// <summary>Transformation properties page for maps.</summary>
            /// <image src="Map_transformationPropertyPage.png"/>
            public static string esri_mapping_transformationPropertyPage
            {
                get { return "esri_mapping_transformationPropertyPage"; }
            }
            /// <summary>Illumination properties page for maps.</summary>
            /// <image src="Map_illuminationPropertyPage.png"/>
            public static string esri_mapping_illuminationPropertyPage
            {
                get { return "esri_mapping_illuminationPropertyPage";}
            }
            /// <summary>General label engine properties page for maps.</summary>
            /// <image src="Map_labelGeneralPropertyPage.png"/>
            public static string esri_mapping_labelGeneralPropertyPage
            {
                get { return "esri_mapping_labelGeneralPropertyPage"; }
            }
            /// <summary>Stereo properties page for maps.</summary>
            /// <image src="Map_stereoScopicPropertyPage.png"/>
            public static string esri_mapping_stereoScopicPropertyPage
            {
                get { return "esri_mapping_stereoScopicPropertyPage"; }
            }
            /// <summary>General properties page for multiple selected maps.</summary>
            /// <image src="Map_mapMultiGeneralPropertyPage.png"/>
            public static string esri_mapping_generalMultiMapPropertyPage
            {
                // The multi-map pages are separate from the single-map pages. A page meant for
                // both selections needs both ids.
                get { return "esri_mapping_generalMultiMapPropertyPage"; }
            }
            /// <summary>Elevation surface properties page for multiple selected maps.</summary>
            public static string esri_mapping_elevationSurfaceMultiMapPropertyPage
            {
                get { return "esri_mapping_elevationSurfaceMultiMapPropertyPage";}
            }
            /// <summary>General label engine properties page for multiple selected maps.</summary>
            public static string esri_mapping_labelGeneralMultiMapPropertyPage
            {
                get { return "esri_mapping_labelGeneralMultiMapPropertyPage"; }
            }
            /// <summary>General properties for group layers.</summary>
            /// <image src="Map_groupLayerGeneralPropertyPage.png"/>
            public static string esri_mapping_generalGroupLayerPropertyPage
            {
                get { return "esri_mapping_generalGroupLayerPropertyPage"; }
            }
            /// <summary>Candidate travel modes display properties page for Network Analyst layers.</summary>
            public static string esri_mapping_naLayerTravelModePropertyPage
            {
                // The Network Analyst and network dataset travel mode pages differ in both prefix
                // ("na" versus "nds") and plural form.
                get { return "esri_mapping_naLayerTravelModePropertyPage"; }
            }
            /// <summary>Candidate travel modes display properties page for network dataset layers.</summary>
            public static string esri_mapping_ndsLayerTravelModesPropertyPage
            {
                get { return "esri_mapping_ndsLayerTravelModesPropertyPage"; }
            }
            /// <summary>Network properties page for utility network layers.</summary>
            public static string esri_mapping_layerNetworkPropertiesPage
            {
                get { return "esri_mapping_layerNetworkPropertiesPage"; }
            }
            /// <summary>Network Diagram Properties for Network Diagram layer.</summary>
            public static string esri_mapping_layerNetworkDiagramPropertiesPage
            {
                get { return "esri_mapping_layerNetworkDiagramPropertiesPage"; }
            }
            /// <summary>Mosaic Rule  properties page for image service layers and mosaic layers in a Map Project item.</summary>
            public static string esri_mapping_layerMosaicRulePage
            {
                get { return "esri_mapping_layerMosaicRulePage"; }
            }
            /// <summary>Processing Template properties page for mosaic layers and image service layers in a Map Project item.</summary>
            public static string esri_mapping_layerProcessingTemplatePage
            {
                get { return "esri_mapping_layerProcessingTemplatePage"; }
            }
            /// <summary>Display properties for image service layers in a Map Project item.</summary>
            public static string esri_mapping_layerISDisplayPage
            {
                // "IS" in this id stays uppercase. Match it exactly.
                get { return "esri_mapping_layerISDisplayPage"; }
            }
            /// <summary>Scale listing properties for maps.</summary>
            /// <image src="Map_scaleListPropertyPage.png"/>
            public static string esri_mapping_scaleListPropertyPage
            {
                get { return "esri_mapping_scaleListPropertyPage"; }
            }
            /// <summary>The formatting of the scale displayed in the application footer.</summary>
            public static string esri_mapping_scaleFormatPropertyPage
            {
                get { return "esri_mapping_scaleFormatPropertyPage"; }
            }
            /// <summary>Elevation list properties page for local scenes.</summary>
            /// <image src="Map_heightListPropertyPage.png"/>
            public static string esri_mapping_heightListPropertyPage
            {
                get { return "esri_mapping_heightListPropertyPage"; }
            }
            /// <summary>General page for annotation sub layer.</summary>
            /// <image src="Map_annotationSubLayerGeneralPage.png"/>
            public static string esri_mapping_annotationSubLayerGeneralPage
            {
                get { return "esri_mapping_annotationSubLayerGeneralPage";}
            }
            /// <summary>Annotation classes properties page for annotation sub layer.</summary>
            public static string esri_mapping_annotationSubLayerAnnotationClassPage
            {
                get { return "esri_mapping_annotationSubLayerAnnotationClassPage"; }
            }
            /// <summary>Project properties settings page.</summary>
            public static string esri_tasks_PropertyPageProjectSettings
            {
                // The task pages use a different naming pattern ("PropertyPage" as a prefix of the
                // final word).
                get { return "esri_tasks_PropertyPageProjectSettings"; }
            }
            /// <summary>The general project item properties page for all items.</summary>
            /// <image src="Tasks_projectItemGeneralPropertiesPage.png"/>
            public static string esri_tasks_generalTaskFileProperties
            {
                get { return "esri_tasks_generalTaskFileProperties"; }
            }
        }

        public static partial class State
        {
            /// <summary>The currently selected project item refers to an enterprise geodatabase.</summary>
            public static string esri_projectItem_isEnterpriseGeodatabase
            {
                // State ids name conditions, not UI elements. A command is tied to them to decide
                // whether it applies.
                get { return "esri_projectItem_isEnterpriseGeodatabase"; }
            }
            /// <summary>A command or tool requires at least a standard license.</summary>
            public static string esri_license_hasStandardLicenseState
            {
                get { return "esri_license_hasStandardLicenseState"; }
            }
            /// <summary>The presence of this state indicates a request to not show the remove items.</summary>
            public static string esri_core_projectitem_show_delete
            {
                // The presence of this state means the remove items are hidden, not shown, which
                // is the opposite of what the name suggests.
                get { return "esri_core_projectitem_show_delete"; }
            }
            /// <summary>The currently selected project item refers to a geodatabase connection.</summary>
            public static string esri_projectItem_geoDatabaseConnection
            {
                get { return "esri_projectItem_geoDatabaseConnection"; }
            }
            /// <summary>The currently selected project item refers to a geodatabase table which can have a global ID field added.</summary>
            public static string esri_projectItem_canAddGlobalID
            {
                get { return "esri_projectItem_canAddGlobalID"; }
            }
            /// <summary>The currently selected project item refers to a file geodatabase.</summary>
            public static string esri_projectItem_validFGDB
            {
                get { return "esri_projectItem_validFGDB"; }
            }
            /// <summary>The currently selected project item refers to a geodatabase.</summary>
            public static string esri_projectItem_geoDatabase
            {
                get { return "esri_projectItem_geoDatabase"; }
            }
            /// <summary>A map is selected.</summary>
            public static string esri_project_mapSelected
            {
                get { return "esri_project_mapSelected"; }
            }
            /// <summary>MapPane exists and is active</summary>
            public static string esri_mapping_mapPane
            {
                get { return "esri_mapping_mapPane"; }
            }
            /// <summary>A feature class is selected.</summary>
            public static string esri_project_featureClassSelected
            {
                get { return "esri_project_featureClassSelected"; }
            }
            /// <summary>A raster dataset or raster layer is selected.</summary>
            public static string esri_project_rasterSelected
            {
                get { return "esri_project_rasterSelected"; }
            }
            /// <summary>State use to indicate that functionality is coming soon.</summary>
            public static string esri_project_ComingSoon
            {
                // This state marks functionality that is not yet available.
                get { return "esri_project_ComingSoon"; }
            }
            /// <summary>The presense of this state indicates that the selected item in the Geodatabase pane is Connected.</summary>
            public static string esri_project_database_connectionState
            {
                get { return "esri_project_database_connectionState"; }
            }
            /// <summary>Indicates when a folder is selected in the contents of the New Item dialog.</summary>
            public static string esri_projectItem_DefaultFolderSelected
            {
                get { return "esri_projectItem_DefaultFolderSelected"; }
            }
            /// <summary>Indicates when a file geodatabase is selected in the contents of the New Item dialog.</summary>
            public static string esri_projectItem_DefaultGDBSelected
            {
                get { return "esri_projectItem_DefaultGDBSelected"; }
            }
            /// <summary>The selected project item is versioned.</summary>
            public static string esri_projectItem_SelectedItemIsVersioned
            {
                // Versioned and not versioned are two separate states, not one flag and its
                // negation. Check the one that matches the intended condition.
                get { return "esri_projectItem_SelectedItemIsVersioned"; }
            }
            /// <summary>Applies to esri_editing_BuilderTab and esri_editing_ComandTab.</summary>
            public static string esri_projectItem_SelectedTableIsRegisteredWithGDB
            {
                // The summary names the tabs this state applies to rather than describing the
                // condition itself.
                get { return "esri_projectItem_SelectedTableIsRegisteredWithGDB"; }
            }
            /// <summary>The selected project item is not versioned.</summary>
            public static string esri_projectItem_SelectedItemIsNotVersioned
            {
                get { return "esri_projectItem_SelectedItemIsNotVersioned"; }
            }
            /// <summary>The selected project item is archive enabled.</summary>
            public static string esri_projectItem_SelectedItemIsArchiveEnabled
            {
                // Archive enabled and not archive enabled are also paired as two separate states.
                get { return "esri_projectItem_SelectedItemIsArchiveEnabled"; }
            }
            /// <summary>The selected project item is not archive enabled.</summary>
            public static string esri_projectItem_SelectedItemIsNotArchiveEnabled
            {
                get { return "esri_projectItem_SelectedItemIsNotArchiveEnabled"; }
            }
            /// <summary>The selected project item has editor tracking enabled.</summary>
            public static string esri_projectItem_SelectedItemIsEditorTrackingEnabled
            {
                // Editor tracking also has a positive and a negative state, each with its own id.
                get { return "esri_projectItem_SelectedItemIsEditorTrackingEnabled"; }
            }
            /// <summary>The selected project item does not have editor tracking enabled.</summary>
            public static string esri_projectItem_SelectedItemIsNotEditorTrackingEnabled
            {
                get { return "esri_projectItem_SelectedItemIsNotEditorTrackingEnabled"; }
            }
            /// <summary>A feature dataset is selected.</summary>
            public static string esri_project_featureDatasetSelected
            {
                get { return "esri_project_featureDatasetSelected"; }
            }
            /// <summary>The selected project item is not in a ZIP archive.</summary>
            /// <remarks> 
            ///   <para>In the ArcGIS API, ZIP archives can be readily examined and files within are accessible </para>
            ///   <para>Project items refer to files, but the files themselves might not be in a physical folder.</para>
            /// </remarks>
            public static string esri_projectItem_SelectedItemIsNotCompressed
            {
                // This state is paired with esri_projectItem_SelectedItemIsCompressed below. A
                // file may be reachable as a project item without lying in a physical folder.
                get { return "esri_projectItem_SelectedItemIsNotCompressed"; }
            }
            /// <summary>The selected project item is in a ZIP archive.</summary>
            public static string esri_projectItem_SelectedItemIsCompressed
            {
                // This is the counterpart of the "not compressed" state above. Pick one of the two
                // explicitly.
                get { return "esri_projectItem_SelectedItemIsCompressed"; }
            }
            /// <summary>A folder is selected.</summary>
            public static string esri_projectItem_FolderSelected
            {
                get { return "esri_projectItem_FolderSelected"; }
            }

        }
    }
}
