/*
 * Holds a fixed set of string identifiers grouped by kind: conditions, modules, sheets, a wizard
 * and menus. Each one is a static read-only property whose getter returns a string literal spelled
 * exactly like the property's own name. No fields, no state and no logic are shared between
 * members, so reads can come in any order and each gives the same value every time. DAML,
 * Condition and Menu are partial, so other declarations can add members to them. Module, Sheet and
 * Wizard are not partial, so their member lists here are complete.
 */
namespace ArcGIS.Desktop.Framework {
    public static partial class DAML {
        public static partial class Condition {
            /// <summary>
            /// Each member is a get-only static property that returns a literal equal to its own
            /// identifier. For example, DAML.Condition.esri_mapping_timeEnabledCondition ==
            /// nameof(DAML.Condition.esri_mapping_timeEnabledCondition) is true under C#'s ordinal
            /// string ==. Renaming the property does not change the returned text, and editing the
            /// literal does not rename the property, so the two must be changed together. Because
            /// these are properties and not const fields, they cannot be used as switch case
            /// labels, attribute arguments or optional-parameter defaults, where C# requires a
            /// compile-time constant.
            /// </summary>
            public static string esri_mapping_timeEnabledCondition {
                get {
                    // The getter evaluates nothing except the literal, so it has no side effects.
                    // It never returns null or an empty string, and a caller that caches the
                    // result sees the same value on every later read.
                    return "esri_mapping_timeEnabledCondition";
                }
            }
            
            /// <summary>
            /// Range, time and animation are separate members with separate literals. A caller
            /// comparing by equality tells them apart, while a substring test for
            /// "EnabledCondition" matches all three.
            /// </summary>
            public static string esri_mapping_rangeEnabledCondition {
                get {
                    return "esri_mapping_rangeEnabledCondition";
                }
            }
            
            public static string esri_mapping_animationEnabledCondition {
                get {
                    return "esri_mapping_animationEnabledCondition";
                }
            }
            
            /// <summary>
            /// Among the Condition members here, this literal and
            /// esri_workflow_isNotServerConnection are the only two that do not end in "Condition"
            /// with a capital C. This one ends in "_condition", so an ordinal suffix test for
            /// "Condition" skips it, while a case-insensitive test matches it.
            /// </summary>
            public static string esri_mapping_infographic_signedIn_condition {
                get {
                    return "esri_mapping_infographic_signedIn_condition";
                }
            }
            
            public static string esri_mapping_queryDataSourceSelectedCondition {
                get {
                    return "esri_mapping_queryDataSourceSelectedCondition";
                }
            }
            
            /// <summary>
            /// The labeled, selection-supported and plain scene-layer members all contain
            /// "SceneLayer" or "sceneLayer" with different casing. An ordinal
            /// Contains("SceneLayer") matches the first two but not
            /// esri_mapping_sceneLayerSelectedCondition.
            /// </summary>
            public static string esri_mapping_labeledSceneLayerSelectedCondition {
                get {
                    return "esri_mapping_labeledSceneLayerSelectedCondition";
                }
            }
            
            public static string esri_mapping_selectionSupportedSceneLayersSelectedCondition {
                get {
                    return "esri_mapping_selectionSupportedSceneLayersSelectedCondition";
                }
            }
            
            public static string esri_mapping_sceneLayerSelectedCondition {
                get {
                    return "esri_mapping_sceneLayerSelectedCondition";
                }
            }
            
            /// <summary>
            /// The literal carries the digit 3 and the words "Or" and "Only" exactly as the name
            /// does. Nothing in the getter splits or interprets it; it is one opaque string.
            /// </summary>
            public static string esri_mapping_only3DObjectLayersOr3DPointLayersSelectedCondition {
                get {
                    return "esri_mapping_only3DObjectLayersOr3DPointLayersSelectedCondition";
                }
            }
            
            public static string esri_mapping_onlyIntegratedMeshLayersSelectedCondition {
                get {
                    return "esri_mapping_onlyIntegratedMeshLayersSelectedCondition";
                }
            }
            
            /// <summary>
            /// SyncEnabled and Syncable are distinct members. Their literals differ after
            /// "esri_mapping_mapHasAtLeastOneSync", so any prefix match up to that point would
            /// treat them as the same.
            /// </summary>
            public static string esri_mapping_mapHasAtLeastOneSyncEnabledLayerCondition {
                get {
                    return "esri_mapping_mapHasAtLeastOneSyncEnabledLayerCondition";
                }
            }
            
            public static string esri_mapping_mapHasAtLeastOneSyncableLayerCondition {
                get {
                    return "esri_mapping_mapHasAtLeastOneSyncableLayerCondition";
                }
            }
            
            /// <summary>
            /// The esri_tasks_ members start here and run through
            /// esri_tasks_IsTaskFileLoadedExecuteOnlyCondition. Their literals share the prefix
            /// "esri_tasks_", and casing after it varies: some continue in lowercase, such as
            /// disabledCondition and openProjectCondition, and others in uppercase, such as
            /// DesignerEnabledCondition.
            /// </summary>
            public static string esri_tasks_disabledCondition {
                get {
                    return "esri_tasks_disabledCondition";
                }
            }
            
            public static string esri_tasks_DesignerEnabledCondition {
                get {
                    return "esri_tasks_DesignerEnabledCondition";
                }
            }
            
            /// <summary>
            /// ExecuteOnly also appears inside esri_tasks_IsTaskFileLoadedExecuteOnlyCondition. A
            /// Contains("ExecuteOnlyCondition") test matches both members, while an equality test
            /// matches only this one.
            /// </summary>
            public static string esri_tasks_ExecuteOnlyCondition {
                get {
                    return "esri_tasks_ExecuteOnlyCondition";
                }
            }
            
            public static string esri_tasks_HasProjectTasksCondition {
                get {
                    return "esri_tasks_HasProjectTasksCondition";
                }
            }
            
            /// <summary>
            /// This literal is a strict prefix of the
            /// esri_tasks_IsTaskFileLoadedExecuteOnlyCondition text once the trailing "Condition"
            /// is removed. The two values are still unequal strings under ==, and each getter
            /// returns only its own.
            /// </summary>
            public static string esri_tasks_IsTaskFileLoadedCondition {
                get {
                    return "esri_tasks_IsTaskFileLoadedCondition";
                }
            }
            
            public static string esri_tasks_openProjectCondition {
                get {
                    return "esri_tasks_openProjectCondition";
                }
            }
            
            public static string esri_tasks_IsTaskFileLoadedExecuteOnlyCondition {
                get {
                    return "esri_tasks_IsTaskFileLoadedExecuteOnlyCondition";
                }
            }
            
            /// <summary>
            /// The esri_workflow_ members start here and continue to the end of Condition. Apart
            /// from the one spelled esri_worklflow_, each literal begins with "esri_workflow_",
            /// matching its property name character for character.
            /// </summary>
            public static string esri_workflow_mapPaneCondition {
                get {
                    return "esri_workflow_mapPaneCondition";
                }
            }
            
            public static string esri_workflow_ExportMapCondition {
                get {
                    return "esri_workflow_ExportMapCondition";
                }
            }
            
            /// <summary>
            /// The online and general add-connection members differ only by the word "Online". The
            /// literal "esri_workflow_canAddWorkflowConnectionCondition" is not a substring of
            /// "esri_workflow_canAddOnlineWorkflowConnectionCondition", because "Online" sits
            /// between "canAdd" and "Workflow".
            /// </summary>
            public static string esri_workflow_canAddOnlineWorkflowConnectionCondition {
                get {
                    return "esri_workflow_canAddOnlineWorkflowConnectionCondition";
                }
            }
            
            public static string esri_workflow_canAddWorkflowConnectionCondition {
                get {
                    return "esri_workflow_canAddWorkflowConnectionCondition";
                }
            }
            
            public static string esri_workflow_canAddTaskFileCondition {
                get {
                    return "esri_workflow_canAddTaskFileCondition";
                }
            }
            
            public static string esri_workflow_workflowConnectionOnlineAndAdminUserCondition {
                get {
                    return "esri_workflow_workflowConnectionOnlineAndAdminUserCondition";
                }
            }
            
            /// <summary>
            /// Unlike its neighbors, this member's literal has no "Condition" suffix. It is still a
            /// member of Condition and is read as
            /// DAML.Condition.esri_workflow_isNotServerConnection.
            /// </summary>
            public static string esri_workflow_isNotServerConnection {
                get {
                    return "esri_workflow_isNotServerConnection";
                }
            }
            
            /// <summary>
            /// The UserPrivilegeCondition members, from this one down to the DeleteMXD member at
            /// the end of the class, all end in "UserPrivilegeCondition". So the set an ordinal
            /// suffix test selects is exactly the members with that ending, including those that
            /// start with "esri_workflow_workflow".
            /// </summary>
            public static string esri_workflow_workflowAdministratorUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowAdministratorUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_workflowIndividualDataWorkspaceCondition {
                get {
                    return "esri_workflow_workflowIndividualDataWorkspaceCondition";
                }
            }
            
            public static string esri_workflow_workflowCreateJobUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowCreateJobUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_workflowAssignAnyJobUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowAssignAnyJobUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_workflowExportJobsUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowExportJobsUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_workflowCloseJobUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowCloseJobUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_workflowCanSubscribeToNotificationsUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowCanSubscribeToNotificationsUserPrivilegeCondition";
                }
            }
            
            public static string esri_workflow_updateJobPropertiesCondition {
                get {
                    return "esri_workflow_updateJobPropertiesCondition";
                }
            }
            
            public static string esri_workflow_workflowManageAOICondition {
                get {
                    return "esri_workflow_workflowManageAOICondition";
                }
            }
            
            /// <summary>
            /// The CloseJobEnabled and workflowCloseJobUserPrivilege members are separate entries
            /// with separate literals. A comparison that ignores the differing middle text would
            /// merge them.
            /// </summary>
            public static string esri_workflow_CloseJobEnabledCondition {
                get {
                    return "esri_workflow_CloseJobEnabledCondition";
                }
            }
            
            public static string esri_workflow_ExportCSVEnabledCondition {
                get {
                    return "esri_workflow_ExportCSVEnabledCondition";
                }
            }
            
            /// <summary>
            /// The defineAOI and defineAOIBuffer literals share the prefix
            /// "esri_workflow_defineAOI". Only an exact comparison keeps them apart.
            /// </summary>
            public static string esri_workflow_defineAOICondition {
                get {
                    return "esri_workflow_defineAOICondition";
                }
            }
            
            public static string esri_workflow_defineAOIBufferCondition {
                get {
                    return "esri_workflow_defineAOIBufferCondition";
                }
            }
            
            public static string esri_workflow_unimplementedCondition {
                get {
                    return "esri_workflow_unimplementedCondition";
                }
            }
            
            public static string esri_workflow_assignJobToSelfCondition {
                get {
                    return "esri_workflow_assignJobToSelfCondition";
                }
            }
            
            /// <summary>
            /// The literal is spelled "esri_worklflow_" like the property name, so the two stay
            /// equal. An ordinal StartsWith("esri_workflow_") does not match this value, and
            /// changing the literal alone would make it differ from the name.
            /// </summary>
            public static string esri_worklflow_jobNotExecutingCondition {
                get {
                    return "esri_worklflow_jobNotExecutingCondition";
                }
            }
            
            public static string esri_workflow_takeOfflineCondition {
                get {
                    return "esri_workflow_takeOfflineCondition";
                }
            }
            
            /// <summary>
            /// The takeOffline and online literals both contain "line", and
            /// "esri_workflow_onlineCondition" is not a prefix of the other. Equality on the full
            /// text is what separates these members.
            /// </summary>
            public static string esri_workflow_onlineCondition {
                get {
                    return "esri_workflow_onlineCondition";
                }
            }
            
            public static string esri_workflow_inWorkflowTabCondition {
                get {
                    return "esri_workflow_inWorkflowTabCondition";
                }
            }
            
            public static string esri_workflow_DeleteJobsEnabledCondition {
                get {
                    return "esri_workflow_DeleteJobsEnabledCondition";
                }
            }
            
            public static string esri_workflow_DeleteVersionEnabledCondition {
                get {
                    return "esri_workflow_DeleteVersionEnabledCondition";
                }
            }
            
            /// <summary>
            /// This is the last Condition member in this declaration. Because Condition is partial,
            /// a member in another part with any of these names would not compile, since C# forbids
            /// two members with the same name in one class.
            /// </summary>
            public static string esri_workflow_workflowDeleteMXDUserPrivilegeCondition {
                get {
                    return "esri_workflow_workflowDeleteMXDUserPrivilegeCondition";
                }
            }
        }
        
        /// <summary>
        /// Module is a non-partial static class nested in the partial DAML, so it cannot be
        /// extended elsewhere or instantiated. Its literals use several suffix forms, "_module",
        /// "Module", "_loader" or none, so a caller cannot form these values by appending a fixed
        /// suffix to a prefix.
        /// </summary>
        public static class Module {
            public static string esri_database_module {
                get {
                    return "esri_database_module";
                }
            }
            
            /// <summary>
            /// esri_wizard_module is a string in Module. It has no link in code to the Wizard class
            /// declared further on, whose single member returns a different literal.
            /// </summary>
            public static string esri_wizard_module {
                get {
                    return "esri_wizard_module";
                }
            }
            
            public static string esri_propertyPage_module {
                get {
                    return "esri_propertyPage_module";
                }
            }
            
            public static string esri_geodatabase_module {
                get {
                    return "esri_geodatabase_module";
                }
            }
            
            public static string esri_core_module {
                get {
                    return "esri_core_module";
                }
            }
            
            /// <summary>
            /// The dataReviewer and desktopextensions literals end in "Module" with a capital M
            /// after a camel-cased word, unlike the lowercase "_module" of the members above. An
            /// ordinal EndsWith("_module") test misses both.
            /// </summary>
            public static string esri_dataReviewer_dataReviewerModule {
                get {
                    return "esri_dataReviewer_dataReviewerModule";
                }
            }
            
            public static string esri_desktopextensions_DesktopExtensionsModule {
                get {
                    return "esri_desktopextensions_DesktopExtensionsModule";
                }
            }
            
            /// <summary>
            /// This, esri_editing_EditingModule_loader and esri_editing_module are three distinct
            /// strings. "esri_editing_EditingModule" is a strict prefix of the loader literal, so
            /// StartsWith on it matches two members.
            /// </summary>
            public static string esri_editing_EditingModule {
                get {
                    return "esri_editing_EditingModule";
                }
            }

            /// <summary>
            /// The brace layout differs from its neighbors, but the behavior is the same: a
            /// get-only static property returning the literal equal to its name.
            /// </summary>
            public static string esri_editing_EditingModule_loader
            {
                get
                {
                    return "esri_editing_EditingModule_loader";
                }
            }

            public static string esri_editing_module {
                get {
                    return "esri_editing_module";
                }
            }
            
            public static string esri_geoprocessing_module {
                get {
                    return "esri_geoprocessing_module";
                }
            }
            
            /// <summary>
            /// esri_layouts and esri_mapping end with the area word alone, with no module suffix.
            /// Their values are just "esri_layouts" and "esri_mapping".
            /// </summary>
            public static string esri_layouts {
                get {
                    return "esri_layouts";
                }
            }
            
            public static string esri_reports_module {
                get {
                    return "esri_reports_module";
                }
            }
            
            public static string esri_mapping {
                get {
                    return "esri_mapping";
                }
            }
            
            public static string esri_taskassistant_TaskAssistantModule {
                get {
                    return "esri_taskassistant_TaskAssistantModule";
                }
            }
            
            /// <summary>
            /// workflow_module is the only Module member whose literal does not begin with "esri_",
            /// so a prefix filter on "esri_" over these values leaves it out.
            /// </summary>
            public static string workflow_module {
                get {
                    return "workflow_module";
                }
            }
        }
        
        /// <summary>
        /// Sheet is non-partial, so every Sheet identifier is declared here. Its getters follow the
        /// same pattern: each returns its own name as a literal, with no lookup and no state.
        /// </summary>
        public static class Sheet {
            public static string esri_catalog_featureClassPropertySheet {
                get {
                    return "esri_catalog_featureClassPropertySheet";
                }
            }
            
            public static string esri_catalog_shapeFilePropertySheet {
                get {
                    return "esri_catalog_shapeFilePropertySheet";
                }
            }
            
            public static string esri_catalog_relationshipClassPropertySheet {
                get {
                    return "esri_catalog_relationshipClassPropertySheet";
                }
            }
            
            public static string esri_catalog_tablePropertySheet {
                get {
                    return "esri_catalog_tablePropertySheet";
                }
            }
            
            public static string esri_catalog_databasePropertySheet {
                get {
                    return "esri_catalog_databasePropertySheet";
                }
            }
            
            public static string esri_catalog_networkDiagramPropertySheet {
                get {
                    return "esri_catalog_networkDiagramPropertySheet";
                }
            }
            
            public static string esri_catalog_featureDatasetPropertySheet {
                get {
                    return "esri_catalog_featureDatasetPropertySheet";
                }
            }
            
            public static string esri_catalog_networkDatasetPropertySheet {
                get {
                    return "esri_catalog_networkDatasetPropertySheet";
                }
            }
            
            public static string esri_catalog_topologyPropertySheet {
                get {
                    return "esri_catalog_topologyPropertySheet";
                }
            }
            
            public static string esri_catalog_lasDatasetPropertySheet {
                get {
                    return "esri_catalog_lasDatasetPropertySheet";
                }
            }
            
            /// <summary>
            /// esri_core_optionsPropertySheet and the two esri_editing_ members use the
            /// "PropertySheet" suffix like the catalog entries above them. Their area prefixes
            /// differ, so grouping by the second underscore-separated segment gives catalog, core
            /// and editing.
            /// </summary>
            public static string esri_core_optionsPropertySheet {
                get {
                    return "esri_core_optionsPropertySheet";
                }
            }
            
            public static string esri_editing_settingsPropertySheet {
                get {
                    return "esri_editing_settingsPropertySheet";
                }
            }
            
            public static string esri_editing_templatePropertySheet {
                get {
                    return "esri_editing_templatePropertySheet";
                }
            }
            
            /// <summary>
            /// The three esri_geoprocessing_ Sheet members end in ToolEditor, toolboxProperties and
            /// ToolPropertyEditor rather than "PropertySheet". A suffix test for "PropertySheet"
            /// therefore misses all three.
            /// </summary>
            public static string esri_geoprocessing_ToolEditor {
                get {
                    return "esri_geoprocessing_ToolEditor";
                }
            }
            
            public static string esri_geoprocessing_toolboxProperties {
                get {
                    return "esri_geoprocessing_toolboxProperties";
                }
            }
            
            public static string esri_geoprocessing_dataInterop_ToolPropertyEditor {
                get {
                    return "esri_geoprocessing_dataInterop_ToolPropertyEditor";
                }
            }
            
            /// <summary>
            /// esri_layouts_propertySheet uses a lowercase "p" in "propertySheet". An ordinal
            /// Contains("PropertySheet") misses it but matches the two mapFrame members that
            /// follow.
            /// </summary>
            public static string esri_layouts_propertySheet {
                get {
                    return "esri_layouts_propertySheet";
                }
            }
            
            public static string esri_layouts_mapFramePropertySheet {
                get {
                    return "esri_layouts_mapFramePropertySheet";
                }
            }
            
            /// <summary>
            /// The literal has "MapFrameMulti" with a capital M, while the mapping members use a
            /// leading lowercase "multi". Casing is kept exactly as in the name in each case.
            /// </summary>
            public static string esri_layouts_MapFrameMultiPropertySheet {
                get {
                    return "esri_layouts_MapFrameMultiPropertySheet";
                }
            }
            
            /// <summary>
            /// The single and multi variants, such as featureLayer and multiFeatureLayer, are
            /// separate members with separate literals. The multi literal is not a prefix or suffix
            /// of the single one, because "multi" comes right after "esri_mapping_".
            /// </summary>
            public static string esri_mapping_featureLayerPropertySheet {
                get {
                    return "esri_mapping_featureLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_multiFeatureLayerPropertySheet {
                get {
                    return "esri_mapping_multiFeatureLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_locatorPropertySheet {
                get {
                    return "esri_mapping_locatorPropertySheet";
                }
            }
            
            /// <summary>
            /// "esri_mapping_locator" starts both the locator and locatorComposite literals. They
            /// are told apart only once the text reaches "Property" or "Composite".
            /// </summary>
            public static string esri_mapping_locatorCompositePropertySheet {
                get {
                    return "esri_mapping_locatorCompositePropertySheet";
                }
            }
            
            public static string esri_mapping_layerPropertySheet {
                get {
                    return "esri_mapping_layerPropertySheet";
                }
            }
            
            public static string esri_mapping_subtypeGroupLayerPropertySheet {
                get {
                    return "esri_mapping_subtypeGroupLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_dynamicServiceLayerPropertySheet {
                get {
                    return "esri_mapping_dynamicServiceLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_tiledServiceLayerPropertySheet {
                get {
                    return "esri_mapping_tiledServiceLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_simpleLayerPropertySheet {
                get {
                    return "esri_mapping_simpleLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_multiLayerPropertySheet {
                get {
                    return "esri_mapping_multiLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_kmlLayerPropertySheet {
                get {
                    return "esri_mapping_kmlLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_vectorTileLayerPropertySheet {
                get {
                    return "esri_mapping_vectorTileLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_standaloneTablePropertySheet {
                get {
                    return "esri_mapping_standaloneTablePropertySheet";
                }
            }
            
            public static string esri_mapping_multiStandaloneTablePropertySheet {
                get {
                    return "esri_mapping_multiStandaloneTablePropertySheet";
                }
            }
            
            /// <summary>
            /// The standaloneVideo member and the multiStandvideoTable member that follows each
            /// return their own name verbatim. The second literal contains "Standvideo" with a
            /// lowercase v and the word "Table", matching its property name.
            /// </summary>
            public static string esri_mapping_standaloneVideoPropertySheet {
                get {
                    return "esri_mapping_standaloneVideoPropertySheet";
                }
            }
            
            public static string esri_mapping_multiStandvideoTablePropertySheet {
                get {
                    return "esri_mapping_multiStandvideoTablePropertySheet";
                }
            }
            
            public static string esri_mapping_mapPropertySheet {
                get {
                    return "esri_mapping_mapPropertySheet";
                }
            }
            
            public static string esri_mapping_multiMapPropertySheet {
                get {
                    return "esri_mapping_multiMapPropertySheet";
                }
            }
            
            public static string esri_mapping_groupLayerPropertySheet {
                get {
                    return "esri_mapping_groupLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_naLayerPropertySheet {
                get {
                    return "esri_mapping_naLayerPropertySheet";
                }
            }
            
            /// <summary>
            /// naLayer, ndsLayer, utilityNetworkLayer and networkDiagramLayer each have their own
            /// literal. None is a prefix of another, so both exact and prefix matching tell them
            /// apart.
            /// </summary>
            public static string esri_mapping_ndsLayerPropertySheet {
                get {
                    return "esri_mapping_ndsLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_utilityNetworkLayerPropertySheet {
                get {
                    return "esri_mapping_utilityNetworkLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_networkDiagramLayerPropertySheet {
                get {
                    return "esri_mapping_networkDiagramLayerPropertySheet";
                }
            }
            
            /// <summary>
            /// The mosaic entries come in three: the layer itself and feature and image sublayer
            /// sheets. The sublayer literals contain "MosaicSubLayer" and the layer literal
            /// contains "mosaicLayer", so the casing of "mosaic" differs between them.
            /// </summary>
            public static string esri_mapping_mosaicLayerPropertySheet {
                get {
                    return "esri_mapping_mosaicLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_featureMosaicSubLayerPropertySheet {
                get {
                    return "esri_mapping_featureMosaicSubLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_imageMosaicSubLayerPropertySheet {
                get {
                    return "esri_mapping_imageMosaicSubLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_rasterLayerPropertySheet {
                get {
                    return "esri_mapping_rasterLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_imageServiceLayerPropertySheet {
                get {
                    return "esri_mapping_imageServiceLayerPropertySheet";
                }
            }
            
            public static string esri_mapping_scaleSettingsPropertySheet {
                get {
                    return "esri_mapping_scaleSettingsPropertySheet";
                }
            }
            
            public static string esri_mapping_heightSettingsPropertySheet {
                get {
                    return "esri_mapping_heightSettingsPropertySheet";
                }
            }
            
            /// <summary>
            /// The literal keeps "Servicelayer" with a lowercase l, as in the property name. An
            /// ordinal Contains("ServiceLayer") matches the dynamic and tiled service members and
            /// the image service member but not this one.
            /// </summary>
            public static string esri_mapping_sceneServicelayerPropertySheet {
                get {
                    return "esri_mapping_sceneServicelayerPropertySheet";
                }
            }
            
            public static string esri_mapping_annotationSubLayerPropertySheet {
                get {
                    return "esri_mapping_annotationSubLayerPropertySheet";
                }
            }
            
            /// <summary>
            /// esri_tasks_propertySheet is the last Sheet member and, like
            /// esri_layouts_propertySheet, uses lowercase "propertySheet".
            /// </summary>
            public static string esri_tasks_propertySheet {
                get {
                    return "esri_tasks_propertySheet";
                }
            }
        }
        
        /// <summary>
        /// Wizard is non-partial and declares exactly one member,
        /// esri_catalog_createTopologyWizard, whose getter returns that same text.
        /// </summary>
        public static class Wizard {
            public static string esri_catalog_createTopologyWizard {
                get {
                    return "esri_catalog_createTopologyWizard";
                }
            }
        }
        
        public static partial class Menu {
            /// <summary>
            /// Menu is partial, so more menu identifiers can exist in other parts of DAML. Each
            /// getter here returns a literal equal to its name; for example,
            /// DAML.Menu.pagxItemPAGXTypeMenu returns "pagxItemPAGXTypeMenu". Most of these
            /// literals have no "esri_" prefix, unlike most Condition and Sheet values.
            /// </summary>
            public static string pagxItemPAGXTypeMenu {
                get {
                    return "pagxItemPAGXTypeMenu";
                }
            }

            public static string esri_browsePlaces_Online_Menu {
                get {
                    return "esri_browsePlaces_Online_Menu";
                }
            }
            
            public static string esri_core_projectItemTypeMenu {
                get {
                    return "esri_core_projectItemTypeMenu";
                }
            }
            
            public static string folderGeneralItemMenu {
                get {
                    return "folderGeneralItemMenu";
                }
            }
            
            public static string locatorItemMenu {
                get {
                    return "locatorItemMenu";
                }
            }
            
            public static string locatorPackageItemMenu {
                get {
                    return "locatorPackageItemMenu";
                }
            }
            
            /// <summary>
            /// The five server connection file members, ags, wcs, wms, wfs and wmts, share the
            /// suffix "ServerConnectionFileTypeMenu". "wmsServerConnectionFileTypeMenu" is not a
            /// substring of the wmts literal, because the letters differ after "wm".
            /// </summary>
            public static string agsServerConnectionFileTypeMenu {
                get {
                    return "agsServerConnectionFileTypeMenu";
                }
            }
            
            public static string wcsServerConnectionFileTypeMenu {
                get {
                    return "wcsServerConnectionFileTypeMenu";
                }
            }
            
            public static string wmsServerConnectionFileTypeMenu {
                get {
                    return "wmsServerConnectionFileTypeMenu";
                }
            }
            
            public static string wfsServerConnectionFileTypeMenu {
                get {
                    return "wfsServerConnectionFileTypeMenu";
                }
            }
            
            public static string wmtsServerConnectionFileTypeMenu {
                get {
                    return "wmtsServerConnectionFileTypeMenu";
                }
            }
            
            /// <summary>
            /// The gdbItem members cover SDE connection, design view, fgdb, sqlite and Excel types.
            /// Each literal starts with "gdbItem", so a StartsWith("gdbItem") test also matches
            /// later members such as gdbItemTopologyTypeMenu and gdbItemRasterItemMenu.
            /// </summary>
            public static string gdbItemSdeConnectionFileTypeMenu {
                get {
                    return "gdbItemSdeConnectionFileTypeMenu";
                }
            }
            
            public static string gdbItemDesignViewMenu {
                get {
                    return "gdbItemDesignViewMenu";
                }
            }
            
            public static string gdbItemFgdbTypeMenu {
                get {
                    return "gdbItemFgdbTypeMenu";
                }
            }
            
            public static string gdbItemSqliteTypeMenu {
                get {
                    return "gdbItemSqliteTypeMenu";
                }
            }
            
            public static string gdbItemExcelTypeMenu {
                get {
                    return "gdbItemExcelTypeMenu";
                }
            }
            
            public static string mapItemMxdTypeMenu {
                get {
                    return "mapItemMxdTypeMenu";
                }
            }
            
            public static string mapxItemMAPXTypeMenu {
                get {
                    return "mapxItemMAPXTypeMenu";
                }
            }
            
            /// <summary>
            /// From here the fgdb, egdb, mgdb and sqlite variants of feature dataset, feature class
            /// and relationship class menus are separate members. They differ in their leading
            /// letters, so comparing a whole value tells them apart while a suffix test such as
            /// EndsWith("ItemFeatureClassTypeMenu") matches several.
            /// </summary>
            public static string fgdbItemFeatureDatasetTypeMenu {
                get {
                    return "fgdbItemFeatureDatasetTypeMenu";
                }
            }
            
            public static string egdbItemFeatureDatasetTypeMenu {
                get {
                    return "egdbItemFeatureDatasetTypeMenu";
                }
            }
            
            public static string fgdbItemFeatureClassTypeMenu {
                get {
                    return "fgdbItemFeatureClassTypeMenu";
                }
            }
            
            public static string sqliteItemFeatureClassTypeMenu {
                get {
                    return "sqliteItemFeatureClassTypeMenu";
                }
            }
            
            public static string mgdbItemFeatureClassTypeMenu {
                get {
                    return "mgdbItemFeatureClassTypeMenu";
                }
            }
            
            public static string fgdbItemRelationshipClassTypeMenu {
                get {
                    return "fgdbItemRelationshipClassTypeMenu";
                }
            }
            
            public static string mgdbItemRelationshipClassTypeMenu {
                get {
                    return "mgdbItemRelationshipClassTypeMenu";
                }
            }
            
            public static string fgdbTerrainItemFeatureClassTypeMenu {
                get {
                    return "fgdbTerrainItemFeatureClassTypeMenu";
                }
            }
            
            public static string egdbItemFeatureClassTypeMenu {
                get {
                    return "egdbItemFeatureClassTypeMenu";
                }
            }
            
            /// <summary>
            /// egdbItemRelationshipTypeMenu ends in "RelationshipTypeMenu", without the "Class"
            /// found in the fgdb and mgdb relationship members. A Contains("RelationshipClass")
            /// test therefore misses it.
            /// </summary>
            public static string egdbItemRelationshipTypeMenu {
                get {
                    return "egdbItemRelationshipTypeMenu";
                }
            }
            
            public static string egdbGeneralItemFeatureClassTypeMenu {
                get {
                    return "egdbGeneralItemFeatureClassTypeMenu";
                }
            }
            
            public static string egdbTerrainItemFeatureClassTypeMenu {
                get {
                    return "egdbTerrainItemFeatureClassTypeMenu";
                }
            }
            
            public static string fgdbAnnotationItemFeatureClassTypeMenu {
                get {
                    return "fgdbAnnotationItemFeatureClassTypeMenu";
                }
            }
            
            public static string egdbAnnotationItemFeatureClassTypeMenu {
                get {
                    return "egdbAnnotationItemFeatureClassTypeMenu";
                }
            }
            
            public static string fgdbItemNetworkDatasetTypeMenu {
                get {
                    return "fgdbItemNetworkDatasetTypeMenu";
                }
            }
            
            public static string egdbItemNetworkDatasetTypeMenu {
                get {
                    return "egdbItemNetworkDatasetTypeMenu";
                }
            }
            
            /// <summary>
            /// shapefileItemNetworkDatasetTypeMenu begins with "shapefile". A
            /// StartsWith("shapefileItem") test also matches shapefileItemMenu further on.
            /// </summary>
            public static string shapefileItemNetworkDatasetTypeMenu {
                get {
                    return "shapefileItemNetworkDatasetTypeMenu";
                }
            }
            
            public static string fgdbItemTableTypeMenu {
                get {
                    return "fgdbItemTableTypeMenu";
                }
            }
            
            public static string sqliteItemTableTypeMenu {
                get {
                    return "sqliteItemTableTypeMenu";
                }
            }
            
            public static string egdbItemTableTypeMenu {
                get {
                    return "egdbItemTableTypeMenu";
                }
            }
            
            public static string excelItemTableTypeMenu {
                get {
                    return "excelItemTableTypeMenu";
                }
            }
            
            public static string gdbItemTopologyTypeMenu {
                get {
                    return "gdbItemTopologyTypeMenu";
                }
            }
            
            /// <summary>
            /// The tin, parcel, las, shapefile, googleEarth and cad members end in "ItemMenu"
            /// rather than "TypeMenu". For parcels, the "gdbItem" prefix is followed by
            /// "ParcelFabric" or "ParcelDataset".
            /// </summary>
            public static string tinItemMenu {
                get {
                    return "tinItemMenu";
                }
            }
            
            public static string gdbItemParcelFabricItemMenu {
                get {
                    return "gdbItemParcelFabricItemMenu";
                }
            }
            
            public static string gdbItemParcelDatasetItemMenu {
                get {
                    return "gdbItemParcelDatasetItemMenu";
                }
            }
            
            public static string lasDatasetItemMenu {
                get {
                    return "lasDatasetItemMenu";
                }
            }
            
            public static string shapefileItemMenu {
                get {
                    return "shapefileItemMenu";
                }
            }
            
            public static string googleEarthItemMenu {
                get {
                    return "googleEarthItemMenu";
                }
            }
            
            public static string cadfileItemMenu {
                get {
                    return "cadfileItemMenu";
                }
            }
            
            public static string cadDatasetItemMenu {
                get {
                    return "cadDatasetItemMenu";
                }
            }
            
            public static string layerItemMenu {
                get {
                    return "layerItemMenu";
                }
            }
            
            public static string tableItemMenu {
                get {
                    return "tableItemMenu";
                }
            }
            
            /// <summary>
            /// The literals serviceItemMenu and serviceContentItemMenu share the prefix "service",
            /// and featureServiceItemMenu and imageServiceItemMenu contain "ServiceItemMenu". So a
            /// suffix test on "ServiceItemMenu" picks up the feature and image service members but
            /// not serviceItemMenu, whose "s" is lowercase.
            /// </summary>
            public static string serviceItemMenu {
                get {
                    return "serviceItemMenu";
                }
            }
            
            public static string serviceContentItemMenu {
                get {
                    return "serviceContentItemMenu";
                }
            }
            
            public static string featureServiceItemMenu {
                get {
                    return "featureServiceItemMenu";
                }
            }
            
            /// <summary>
            /// The online members all start with "online" in lowercase. onlineItemMenu is a prefix
            /// of none of the others, because each adds a word between "online" and "ItemMenu".
            /// </summary>
            public static string onlineItemMenu {
                get {
                    return "onlineItemMenu";
                }
            }
            
            public static string onlineSubLayerItemMenu {
                get {
                    return "onlineSubLayerItemMenu";
                }
            }
            
            public static string webMapProjectItemMenu {
                get {
                    return "webMapProjectItemMenu";
                }
            }
            
            public static string layerPackageItemMenu {
                get {
                    return "layerPackageItemMenu";
                }
            }
            
            public static string mapPackageItemMenu {
                get {
                    return "mapPackageItemMenu";
                }
            }
            
            public static string onlineStyleItemMenu {
                get {
                    return "onlineStyleItemMenu";
                }
            }
            
            public static string onlineGenericItemMenu {
                get {
                    return "onlineGenericItemMenu";
                }
            }
            
            public static string onlineMapPackageItemMenu {
                get {
                    return "onlineMapPackageItemMenu";
                }
            }
            
            public static string onlineGeoprocessingPackageItemMenu {
                get {
                    return "onlineGeoprocessingPackageItemMenu";
                }
            }
            
            public static string onlineMapXItemMenu {
                get {
                    return "onlineMapXItemMenu";
                }
            }
            
            public static string onlinePageXItemMenu {
                get {
                    return "onlinePageXItemMenu";
                }
            }
            
            public static string onlineTaskItemMenu {
                get {
                    return "onlineTaskItemMenu";
                }
            }
            
            public static string itemInfoGenericMenu {
                get {
                    return "itemInfoGenericMenu";
                }
            }
            
            /// <summary>
            /// locatorsConnectionContainerMenu starts with a lowercase "l", while the
            /// LocatorsConnection item members below start with an uppercase "L". An ordinal
            /// StartsWith("LocatorsConnection") matches those six but not this one.
            /// </summary>
            public static string locatorsConnectionContainerMenu {
                get {
                    return "locatorsConnectionContainerMenu";
                }
            }
            
            public static string LocatorsConnectionItemMenu {
                get {
                    return "LocatorsConnectionItemMenu";
                }
            }
            
            public static string LocatorsConnectionCompositeItemMenu {
                get {
                    return "LocatorsConnectionCompositeItemMenu";
                }
            }
            
            public static string LocatorsConnectionServerItemMenu {
                get {
                    return "LocatorsConnectionServerItemMenu";
                }
            }
            
            public static string LocatorsConnectionPortalItemMenu {
                get {
                    return "LocatorsConnectionPortalItemMenu";
                }
            }
            
            /// <summary>
            /// "LocatorsConnectionPortalItemMenu" is a prefix of this literal once "Menu" is
            /// removed. Both values remain distinct strings and are distinguished by equality.
            /// </summary>
            public static string LocatorsConnectionPortalItemLocatorMenu {
                get {
                    return "LocatorsConnectionPortalItemLocatorMenu";
                }
            }
            
            public static string LocatorsConnectionEagleItemMenu {
                get {
                    return "LocatorsConnectionEagleItemMenu";
                }
            }
            
            public static string LocatorsConnectionXYItemMenu {
                get {
                    return "LocatorsConnectionXYItemMenu";
                }
            }
            
            public static string folderConnectionContainerMenu {
                get {
                    return "folderConnectionContainerMenu";
                }
            }
            
            public static string folderConnectionItemMenu {
                get {
                    return "folderConnectionItemMenu";
                }
            }
            
            /// <summary>
            /// The raster group includes rasterItemMenu, gdbItemRasterItemMenu and
            /// rasterProductItemMenu. Only the second starts with "gdbItem", so a prefix filter on
            /// "raster" returns the first and third.
            /// </summary>
            public static string rasterItemMenu {
                get {
                    return "rasterItemMenu";
                }
            }
            
            public static string gdbItemRasterItemMenu {
                get {
                    return "gdbItemRasterItemMenu";
                }
            }
            
            public static string gdbItemMosaicDatasetTypeMenu {
                get {
                    return "gdbItemMosaicDatasetTypeMenu";
                }
            }
            
            public static string imageServiceItemMenu {
                get {
                    return "imageServiceItemMenu";
                }
            }
            
            public static string imageServiceSubItemMenu {
                get {
                    return "imageServiceSubItemMenu";
                }
            }
            
            public static string rasterProductItemMenu {
                get {
                    return "rasterProductItemMenu";
                }
            }
            
            /// <summary>
            /// The diagram members use "DiagramDatasetTypeMenu", "NetworkDiagramTypeMenu" and
            /// "DesignDiagramDatasetMenu". Only the last lacks "Type", so these endings are not
            /// interchangeable.
            /// </summary>
            public static string gdbItemDiagramDatasetTypeMenu {
                get {
                    return "gdbItemDiagramDatasetTypeMenu";
                }
            }
            
            public static string gdbItemNetworkDiagramTypeMenu {
                get {
                    return "gdbItemNetworkDiagramTypeMenu";
                }
            }
            
            public static string gdbItemDesignDiagramDatasetMenu {
                get {
                    return "gdbItemDesignDiagramDatasetMenu";
                }
            }
            
            /// <summary>
            /// Both BrowseDialog literals begin with the full folderConnectionItemMenu value
            /// followed by an underscore. A StartsWith(folderConnectionItemMenu) test therefore
            /// matches three members, and only equality isolates the base one.
            /// </summary>
            public static string folderConnectionItemMenu_BrowseDialog_Gallery {
                get {
                    return "folderConnectionItemMenu_BrowseDialog_Gallery";
                }
            }
            
            public static string folderConnectionItemMenu_BrowseDialog_List {
                get {
                    return "folderConnectionItemMenu_BrowseDialog_List";
                }
            }
            
            /// <summary>
            /// The project item members start with uppercase acronyms (GDB, EGDB, Sqlite, MGDB).
            /// "GDBProjectItemMenu" is also a substring of "EGDBProjectItemMenu" and
            /// "MGDBProjectItemMenu", so a Contains test on it matches all three.
            /// </summary>
            public static string GDBProjectItemMenu {
                get {
                    return "GDBProjectItemMenu";
                }
            }
            
            public static string EGDBProjectItemMenu {
                get {
                    return "EGDBProjectItemMenu";
                }
            }
            
            public static string SqliteProjectItemMenu {
                get {
                    return "SqliteProjectItemMenu";
                }
            }
            
            public static string MGDBProjectItemMenu {
                get {
                    return "MGDBProjectItemMenu";
                }
            }
            
            public static string GDBContainerMenu {
                get {
                    return "GDBContainerMenu";
                }
            }
            
            public static string ServerConnectionContainerMenu {
                get {
                    return "ServerConnectionContainerMenu";
                }
            }
            
            public static string ServerConnectionItemMenu {
                get {
                    return "ServerConnectionItemMenu";
                }
            }
            
            public static string GDBProjectNewItemMenu {
                get {
                    return "GDBProjectNewItemMenu";
                }
            }
            
            public static string GDBWorkspaceImportItemMenu {
                get {
                    return "GDBWorkspaceImportItemMenu";
                }
            }
            
            public static string GDBFeatureDatasetImportItemMenu {
                get {
                    return "GDBFeatureDatasetImportItemMenu";
                }
            }
            
            /// <summary>
            /// EGDBProjectItemMenuExportMenu begins with the full EGDBProjectItemMenu literal.
            /// Prefix matching on the shorter value also catches this one.
            /// </summary>
            public static string EGDBProjectItemMenuExportMenu {
                get {
                    return "EGDBProjectItemMenuExportMenu";
                }
            }
            
            /// <summary>
            /// The export item menus name combined sources, such as FileGDB and EGDB, in one
            /// literal. Each is still a single opaque string, and nothing here splits it into
            /// parts.
            /// </summary>
            public static string FileGDBFromFolderConnectionOrEGDBExportItemMenu {
                get {
                    return "FileGDBFromFolderConnectionOrEGDBExportItemMenu";
                }
            }
            
            public static string FileGDBAndEGDBFeatureDatasetExportItemMenu {
                get {
                    return "FileGDBAndEGDBFeatureDatasetExportItemMenu";
                }
            }

            /// <summary>
            /// The Allman-style braces change only the layout. The getter returns
            /// "FileGDBAndEGDBFeatureClassExportItemMenu" like the one-line members around it.
            /// </summary>
            public static string FileGDBAndEGDBFeatureClassExportItemMenu
            {
                get
                {
                    return "FileGDBAndEGDBFeatureClassExportItemMenu";
                }
            }

            public static string ShapefileItemMenuExportItemMenu {
                get {
                    return "ShapefileItemMenuExportItemMenu";
                }
            }
            
            public static string FileGDBAndEGDBItemTableTypeExportItemMenu {
                get {
                    return "FileGDBAndEGDBItemTableTypeExportItemMenu";
                }
            }
            
            public static string EGDBGeneralItemFeatureClassTypeExportItemMenu {
                get {
                    return "EGDBGeneralItemFeatureClassTypeExportItemMenu";
                }
            }
            
            public static string EGDBRasterDatasetExportItemMenu {
                get {
                    return "EGDBRasterDatasetExportItemMenu";
                }
            }
            
            /// <summary>
            /// FolderConnectionProjectNewItemMenu starts with an uppercase F, while
            /// folderConnectionItemMenu above starts with a lowercase f. An ordinal comparison
            /// never equates the two prefixes.
            /// </summary>
            public static string FolderConnectionProjectNewItemMenu {
                get {
                    return "FolderConnectionProjectNewItemMenu";
                }
            }
            
            public static string SQLiteProjectNewItemMenu {
                get {
                    return "SQLiteProjectNewItemMenu";
                }
            }
            
            public static string GDBFeatureDatasetNewItemMenu {
                get {
                    return "GDBFeatureDatasetNewItemMenu";
                }
            }
            
            /// <summary>
            /// ManageGDBItemMenu is capitalized, while manageFGDBMenu and manageFGDBItemMenu start
            /// lowercase and add "F". The latter two share the prefix "manageFGDB", and only their
            /// endings, "Menu" versus "ItemMenu", differ.
            /// </summary>
            public static string ManageGDBItemMenu {
                get {
                    return "ManageGDBItemMenu";
                }
            }
            
            public static string manageFGDBMenu {
                get {
                    return "manageFGDBMenu";
                }
            }
            
            public static string manageFGDBItemMenu {
                get {
                    return "manageFGDBItemMenu";
                }
            }
            
            /// <summary>
            /// The esri_-prefixed members here, like esri_geodatabase_insertMenu and
            /// esri_insertToFavoritesMenu, differ in how many segments follow "esri_". So the text
            /// after the first underscore is not a fixed area name across the group.
            /// </summary>
            public static string esri_geodatabase_insertMenu {
                get {
                    return "esri_geodatabase_insertMenu";
                }
            }
            
            public static string esri_insertToFavoritesMenu {
                get {
                    return "esri_insertToFavoritesMenu";
                }
            }
            
            public static string esri_geodatabase_ProjectMultiselectContextMenu {
                get {
                    return "esri_geodatabase_ProjectMultiselectContextMenu";
                }
            }
            
            public static string esri_geodatabase_DeleteContextMenu {
                get {
                    return "esri_geodatabase_DeleteContextMenu";
                }
            }
            
            public static string portalRFTItemMenu {
                get {
                    return "portalRFTItemMenu";
                }
            }
            
            public static string esri_geoprocessing_subToolMenu {
                get {
                    return "esri_geoprocessing_subToolMenu";
                }
            }
            
            /// <summary>
            /// This Menu member's literal ends in "DisplayType" rather than "Menu". It is still
            /// read as DAML.Menu.esri_core_projectViewDisplayType and returns exactly that text.
            /// </summary>
            public static string esri_core_projectViewDisplayType {
                get {
                    return "esri_core_projectViewDisplayType";
                }
            }
            
            /// <summary>
            /// This is the last Menu member in this declaration. As with Condition, any member
            /// elsewhere in the partial Menu that reuses one of these names would not compile.
            /// </summary>
            public static string esri_projectDefaultContextMenu {
                get {
                    return "esri_projectDefaultContextMenu";
                }
            }
        }
    }
}
