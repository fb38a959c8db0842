/*
 * Supplies fixed string identifiers as static, get-only, expression-bodied properties, grouped
 * into classes nested in the static partial class DAML: State, Checkbox, Customcontrol, Dockpane
 * and Category. Every property returns a string literal spelled exactly like its own identifier,
 * so DAML.Dockpane.esri_core_projectDockPane yields "esri_core_projectDockPane". No field,
 * constructor or shared state is involved, and reads need no setup or order. Because the values
 * are properties rather than const fields, they work in ordinary expressions and comparisons but
 * not where C# demands a compile-time constant. DAML, State and Category are partial and can
 * receive members from other files, while Checkbox, Customcontrol and Dockpane are complete in
 * this file.
 */
namespace ArcGIS.Desktop.Framework
{
  using System.Diagnostics;

  public static partial class DAML
  {
    public static partial class State
    {
      #region esri_mapping (mapping)

      #region Add-in ID: esri_mapping_fieldsView

      /// <summary>
      /// The literal is the value every caller receives; the property name only decides how C# code
      /// reaches it. Renaming the property breaks compile-time references but leaves the string
      /// unchanged. Editing the literal changes what every caller gets with no compile error at
      /// all, so keep the identifier and the text in step. The same holds for every member below.
      /// </summary>
      public static string esri_mapping_fieldsView_selectedState =>
        "esri_mapping_fieldsView_selectedState";

      /// <summary>
      /// The keys in this region differ only in their last segment. The copied key in the
      /// subtypesView region below differs from this one only in the view segment. When copying a
      /// line between the two groups, change the literal as well as the property name, or two
      /// differently named properties end up returning the same text.
      /// </summary>
      public static string esri_mapping_fieldsView_copiedState =>
        "esri_mapping_fieldsView_copiedState";

      /// <summary>
      /// These properties cannot stand in a switch case label, an attribute argument, a const
      /// initializer or an optional parameter default, since each needs a compile-time constant.
      /// For example, case DAML.State.esri_mapping_fieldsView_cutState: does not compile. Compare
      /// with == or string.Equals in an if chain, or use a when guard instead.
      /// </summary>
      public static string esri_mapping_fieldsView_cutState =>
        "esri_mapping_fieldsView_cutState";

      public static string esri_mapping_fieldsView_deleteState =>
        "esri_mapping_fieldsView_deleteState";

      public static string esri_mapping_fieldsView_undoState =>
        "esri_mapping_fieldsView_undoState";

      public static string esri_mapping_fieldsView_redoState =>
        "esri_mapping_fieldsView_redoState";

      #endregion

      #region Add-in ID: esri_subtypes

      /// <summary>
      /// This key sits between the fieldsView and subtypesView regions and uses the prefix
      /// esri_subtypes_ rather than esri_mapping_. #region and #endregion only mark lines for
      /// editor folding. Its placement therefore has no effect on lookup: it is reached as
      /// DAML.State.esri_subtypes_canManageState like every other member of State.
      /// </summary>
      public static string esri_subtypes_canManageState =>
        "esri_subtypes_canManageState";

      #endregion

      #region Add-in ID: esri_mapping_subtypesView

      /// <summary>
      /// The subtypesView set puts hasEditsState ahead of the same selected, copied, cut, delete,
      /// undo and redo suffixes used for fieldsView. Keys that look parallel across views are still
      /// separate literals, and each must be spelled out in full.
      /// </summary>
      public static string esri_mapping_subtypesView_hasEditsState =>
        "esri_mapping_subtypesView_hasEditsState";

      public static string esri_mapping_subtypesView_selectedState =>
        "esri_mapping_subtypesView_selectedState";

      public static string esri_mapping_subtypesView_copiedState =>
        "esri_mapping_subtypesView_copiedState";

      public static string esri_mapping_subtypesView_cutState =>
        "esri_mapping_subtypesView_cutState";

      public static string esri_mapping_subtypesView_deleteState =>
        "esri_mapping_subtypesView_deleteState";

      public static string esri_mapping_subtypesView_undoState =>
        "esri_mapping_subtypesView_undoState";

      public static string esri_mapping_subtypesView_redoState =>
        "esri_mapping_subtypesView_redoState";

      #endregion

      #region Add-in ID: esri_mapping_domainsView

      /// <summary>
      /// This is the first of three regions labelled esri_mapping_domainsView. Region labels create
      /// no scope, so these members share the single State class with everything else. A property
      /// name used in one region cannot be reused in another; doing so produces a
      /// duplicate-definition error, and so does a clash with a member declared in another partial
      /// part of State.
      /// </summary>
      public static string esri_mapping_domainsView_selectedState =>
        "esri_mapping_domainsView_selectedState";

      public static string esri_mapping_domainsView_copiedState =>
        "esri_mapping_domainsView_copiedState";

      #endregion

      #region Add-in ID: esri_dataSource

      /// <summary>
      /// This key is placed between two domainsView regions. Moving it, or merging the split
      /// domainsView regions into one, changes nothing at run time, because region markers are
      /// preprocessor directives that only affect folding.
      /// </summary>
      public static string esri_dataSource_isFileGDBState =>
        "esri_dataSource_isFileGDBState";

      #endregion

      #region Add-in ID: esri_mapping_domainsView

      /// <summary>
      /// The second domainsView region adds cutState and deleteState, and a third region further
      /// down adds hasEditsState. The keys for one view can therefore be scattered through the
      /// class. Search by the full prefix, esri_mapping_domainsView_, rather than by region, before
      /// assuming a key is absent.
      /// </summary>
      public static string esri_mapping_domainsView_cutState =>
        "esri_mapping_domainsView_cutState";

      public static string esri_mapping_domainsView_deleteState =>
        "esri_mapping_domainsView_deleteState";

      #endregion

      #region Add-in ID: esri_designview

      /// <summary>
      /// The six designview keys have no State suffix and stay lower case after the prefix, for
      /// example esri_designview_supportsfieldediting. String == and string.Equals without a
      /// comparer are ordinal and case-sensitive. A hand-built
      /// "esri_designview_supportsFieldEditing" would compare unequal to this value, and reading
      /// the property avoids that risk.
      /// </summary>
      public static string esri_designview_supportsfieldediting =>
        "esri_designview_supportsfieldediting";

      public static string esri_designview_supportsfieldviewing =>
        "esri_designview_supportsfieldviewing";

      public static string esri_designview_supportssubtypeediting =>
        "esri_designview_supportssubtypeediting";

      public static string esri_designview_supportssubtypeviewing =>
        "esri_designview_supportssubtypeviewing";

      public static string esri_designview_supportsdomainediting =>
        "esri_designview_supportsdomainediting";

      public static string esri_designview_supportsdomainviewing =>
        "esri_designview_supportsdomainviewing";

      #endregion

      #region Add-in ID: esri_mapping_domainsView

      /// <summary>
      /// The third domainsView region holds only this key. Together with the earlier two regions,
      /// it gives domainsView a hasEdits key spelled with the same suffix as the subtypesView one:
      /// esri_mapping_domainsView_hasEditsState.
      /// </summary>
      public static string esri_mapping_domainsView_hasEditsState =>
        "esri_mapping_domainsView_hasEditsState";

      #endregion

      #region Add-in ID: esri_mapping_versionsView

      /// <summary>
      /// The versionsView keys use hasSelectionState where the other views use selectedState, and
      /// add two branch keys. A caller wanting this view's selection key must read
      /// esri_mapping_versionsView_hasSelectionState; the selectedState form does not appear among
      /// the members here.
      /// </summary>
      public static string esri_mapping_versionsView_hasEditsState =>
        "esri_mapping_versionsView_hasEditsState";

      public static string esri_mapping_versionsView_hasSelectionState =>
        "esri_mapping_versionsView_hasSelectionState";

      /// <summary>
      /// The two branch keys share everything up to branch and then differ in ClientServer versus
      /// FeatureService. Picking the wrong property compiles without complaint because both are
      /// plain strings, so check the literal when wiring one up.
      /// </summary>
      public static string esri_mapping_versionsView_branchClientServerState =>
        "esri_mapping_versionsView_branchClientServerState";

      public static string esri_mapping_versionsView_branchFeatureServiceState =>
        "esri_mapping_versionsView_branchFeatureServiceState";

      public static string esri_mapping_versionsView_deleteState =>
        "esri_mapping_versionsView_deleteState";

      #endregion

      #region Add-in ID: esri_mapping_mapType

      /// <summary>
      /// The region is labelled esri_mapping_mapType, yet this key runs mapType straight into
      /// NetworkDiagramState with no underscore between them. Code must not derive the key by
      /// appending an underscore and a suffix to the region label, since that produces a different
      /// string.
      /// </summary>
      public static string esri_mapping_mapTypeNetworkDiagramState =>
        "esri_mapping_mapTypeNetworkDiagramState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// Several consecutive regions carry the same label, esri_mapping, and hold layer-kind keys
      /// such as this one. Like the split domainsView regions, they all land in State, with no
      /// scoping between them.
      /// </summary>
      public static string esri_mapping_mosaicLayerSelectedState =>
        "esri_mapping_mosaicLayerSelectedState";

      public static string esri_mapping_imageServiceLayerWithTableSelectedState =>
        "esri_mapping_imageServiceLayerWithTableSelectedState";

      public static string esri_mapping_dimensionLayerSelectedState =>
        "esri_mapping_dimensionLayerSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// Casing varies between neighbouring keys. scenePointLayer and scene3DObjectLayer start
      /// lower case after the prefix, while esri_mapping_KMLLayerSelectedState keeps KML in
      /// capitals. Comparisons are case-sensitive by default, so each literal must be copied
      /// exactly as written.
      /// </summary>
      public static string esri_mapping_scenePointLayerSelectedState =>
        "esri_mapping_scenePointLayerSelectedState";

      public static string esri_mapping_scene3DObjectLayerSelectedState =>
        "esri_mapping_scene3DObjectLayerSelectedState";

      public static string esri_mapping_KMLLayerSelectedState =>
        "esri_mapping_KMLLayerSelectedState";

      public static string esri_mapping_sceneLayerSelectedState =>
        "esri_mapping_sceneLayerSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// This key has no State suffix and starts upper case after the prefix, unlike most of its
      /// neighbours. It is still an ordinary member of State and returns its own name unchanged.
      /// Any lookup that filters State keys by a trailing State would miss it, along with the
      /// designview keys and esri_mapping_layerExtrusionDisabled.
      /// </summary>
      public static string esri_mapping_StreamLayerEnabled =>
        "esri_mapping_StreamLayerEnabled";

      public static string esri_mapping_cadLayerSelectedState =>
        "esri_mapping_cadLayerSelectedState";

      /// <summary>
      /// TOC is upper case in this literal. Under ordinal comparison,
      /// "esri_mapping_tocLabelingViewSelectedState" is a different string: the two first differ at
      /// the character right after esri_mapping_.
      /// </summary>
      public static string esri_mapping_TOCLabelingViewSelectedState =>
        "esri_mapping_TOCLabelingViewSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      public static string esri_mapping_singleLabelClassSelectedState =>
        "esri_mapping_singleLabelClassSelectedState";

      #endregion

      #region Add-in ID: esri_mapping (mapping)

      /// <summary>
      /// The all3D and all2D keys differ by one character, the digit after all. If the two lines
      /// were swapped while copying, each property would return the other's text and nothing would
      /// flag it. Check the digit in both the name and the literal.
      /// </summary>
      public static string esri_mapping_all3DLayersSelectedState =>
        "esri_mapping_all3DLayersSelectedState";

      public static string esri_mapping_all2DLayersSelectedState =>
        "esri_mapping_all2DLayersSelectedState";

      public static string esri_mapping_isSubtypeValueLayerIn2DCategoryState =>
        "esri_mapping_isSubtypeValueLayerIn2DCategoryState";

      public static string esri_mapping_sceneIntegratedMeshLayerSelectedState =>
        "esri_mapping_sceneIntegratedMeshLayerSelectedState";

      /// <summary>
      /// This key is phrased as a disabled condition rather than an enabled or selected one. Its
      /// value is still just the literal; no negation or other logic is computed here.
      /// </summary>
      public static string esri_mapping_layerExtrusionDisabled =>
        "esri_mapping_layerExtrusionDisabled";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// The two netcdf keys are identical except for Standard versus Raster in the middle segment,
      /// and both keep netcdf entirely lower case.
      /// </summary>
      public static string esri_mapping_netcdfStandardDataConnectionSelectedState =>
        "esri_mapping_netcdfStandardDataConnectionSelectedState";

      public static string esri_mapping_netcdfRasterDataConnectionSelectedState =>
        "esri_mapping_netcdfRasterDataConnectionSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// This region collects image and raster layer keys. Most end in SelectedState or State, but
      /// esri_mapping_rasterSymbologyPaneVisibility ends in Visibility. Code that expects a uniform
      /// suffix should read the property rather than assemble the name.
      /// </summary>
      public static string esri_mapping_imageServiceLayerSelectedState =>
        "esri_mapping_imageServiceLayerSelectedState";

      public static string esri_mapping_mosaicImageSublayerSelectedState =>
        "esri_mapping_mosaicImageSublayerSelectedState";

      public static string esri_mapping_cachedImageServiceLayerSelectedState =>
        "esri_mapping_cachedImageServiceLayerSelectedState";

      public static string esri_mapping_rasterLayerSelectedState =>
        "esri_mapping_rasterLayerSelectedState";

      public static string esri_mapping_rasterSymbologyPaneVisibility =>
        "esri_mapping_rasterSymbologyPaneVisibility";

      public static string esri_mapping_rasterHasSensorModelState =>
        "esri_mapping_rasterHasSensorModelState";

      public static string esri_mapping_imageServiceLayerDownloadEnabledState =>
        "esri_mapping_imageServiceLayerDownloadEnabledState";

      /// <summary>
      /// The stretch-type and band-combination keys name aspects of a raster layer rather than a
      /// selection. Like every member here, each returns only its identifier text and carries no
      /// stretch or band value of its own.
      /// </summary>
      public static string esri_mapping_rasterLayerStretchTypeState =>
        "esri_mapping_rasterLayerStretchTypeState";

      public static string esri_mapping_rasterLayerBandCombinationState =>
        "esri_mapping_rasterLayerBandCombinationState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// The TiledServiceLayer, DynamicServiceLayer and VectorTileLayer keys start with a capital
      /// after esri_mapping_, unlike simpleLayerSelectedState a few lines down. The exact casing is
      /// part of each value.
      /// </summary>
      public static string esri_mapping_TiledServiceLayerSelectedState =>
        "esri_mapping_TiledServiceLayerSelectedState";

      public static string esri_mapping_DynamicServiceLayerSelectedState =>
        "esri_mapping_DynamicServiceLayerSelectedState";

      public static string esri_mapping_VectorTileLayerSelectedState =>
        "esri_mapping_VectorTileLayerSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      public static string esri_mapping_simpleLayerSelectedState =>
        "esri_mapping_simpleLayerSelectedState";

      #endregion

      #region Add-in ID: esri_geostatistics

      /// <summary>
      /// This is the only esri_geostatistics key in this file. Its region is nested inside the
      /// outer esri_mapping region, which, again, affects folding only and not the member's name or
      /// value.
      /// </summary>
      public static string esri_geostatistics_gaLayerSelectedState =>
        "esri_geostatistics_gaLayerSelectedState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// activeMapView forms its own underscore-separated segment here, giving this key four
      /// segments where most of its neighbours have three. Keep that segment when copying the
      /// literal.
      /// </summary>
      public static string esri_mapping_activeMapView_hasFeatureSelectionState =>
        "esri_mapping_activeMapView_hasFeatureSelectionState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// These three members are written on one line each instead of two. The layout differs from
      /// the rest of the class, but they behave the same: each read returns the literal.
      /// </summary>
      public static string esri_mapping_timeEnabledState => "esri_mapping_timeEnabledState";

      public static string esri_mapping_rangeEnabledState => "esri_mapping_rangeEnabledState";

      public static string esri_mapping_animationEnabledState => "esri_mapping_animationEnabledState";

      #endregion

      #region Add-in ID: esri_mapping

      /// <summary>
      /// The two mapHasAtLeastOne keys below differ only in SyncEnabled versus Syncable. It is
      /// another near-identical pair where choosing the wrong property compiles cleanly but yields
      /// a different string.
      /// </summary>
      public static string esri_mapping_sceneLayerHasBuddyServiceState =>
        "esri_mapping_sceneLayerHasBuddyServiceState";

      public static string esri_mapping_mapHasAtLeastOneSyncEnabledLayerState =>
        "esri_mapping_mapHasAtLeastOneSyncEnabledLayerState";

      public static string esri_mapping_mapHasAtLeastOneSyncableLayerState =>
        "esri_mapping_mapHasAtLeastOneSyncableLayerState";      

      #endregion

      #endregion

      #region esri_taskassistant (tasks)

      #region Add-in ID: esri_taskassistant (tasks)

      /// <summary>
      /// The outer esri_mapping region closes just above, and the task assistant keys open a new
      /// outer and inner region pair. Every #region must have a matching #endregion, or the
      /// compiler rejects the file. This first key ends in a lower-case state, with nothing between
      /// the prefix and that word.
      /// </summary>
      public static string esri_taskassistant_state =>
        "esri_taskassistant_state";

      public static string esri_taskassistant_DesignerEnabled =>
        "esri_taskassistant_DesignerEnabled";

      /// <summary>
      /// locked, DesignerEnabled and hasProjectTaskFiles have no State suffix. DesignerEnabled and
      /// IsTaskFileLoaded start upper case, while locked and hasProjectTaskFiles start lower case,
      /// so casing must be copied member by member.
      /// </summary>
      public static string esri_taskassistant_locked =>
        "esri_taskassistant_locked";

      public static string esri_taskassistant_hasProjectTaskFiles =>
        "esri_taskassistant_hasProjectTaskFiles";

      public static string esri_taskassistant_IsTaskFileLoaded =>
        "esri_taskassistant_IsTaskFileLoaded";

      #endregion

      #endregion

      #region esri_workflow (workflow)

      #region Add-in ID: esri_workflow (workflow)

      /// <summary>
      /// The workflow keys are spread over several regions with the same esri_workflow label,
      /// broken by one esri_core region. All of them are members of State and share one set of
      /// names, so each identifier can appear only once across these regions.
      /// </summary>
      public static string esri_workflow_workflowConnectionExistsState =>
        "esri_workflow_workflowConnectionExistsState";

      /// <summary>
      /// This key shares its start with esri_workflow_defineAOIBufferState further down. The longer
      /// one is a separate literal of its own, not a suffix added to this one at run time.
      /// </summary>
      public static string esri_workflow_defineAOIState =>
        "esri_workflow_defineAOIState";

      public static string esri_workflow_wmxStepState =>
        "esri_workflow_wmxStepState";

      /// <summary>
      /// Privilege keys follow the form esri_workflow_workflow&lt;Action&gt;UserPrivilegeState,
      /// with workflow repeated after the prefix. The create-job key, for example, is
      /// esri_workflow_workflowCreateJobUserPrivilegeState, and dropping the second workflow gives
      /// a string that matches nothing in this class.
      /// </summary>
      public static string esri_workflow_workflowAdministratorUserPrivilegeState =>
        "esri_workflow_workflowAdministratorUserPrivilegeState";

      #endregion

      #region Add-in ID: esri_core (core)

      /// <summary>
      /// This key sits in its own region between workflow regions, but it is reached as
      /// DAML.State.esri_core_isSignedIn all the same. Region placement has no bearing on the name,
      /// and the key carries no State suffix.
      /// </summary>
      public static string esri_core_isSignedIn =>
        "esri_core_isSignedIn";

      #endregion

      #region Add-in ID: esri_workflow (workflow)

      /// <summary>
      /// allowOnlineConnections, onlineState and isServerConnectionState lack the repeated workflow
      /// segment. Not every key that has that segment is a privilege key, either:
      /// esri_workflow_workflowIndividualDataWorkspaceState carries it without ending in
      /// UserPrivilegeState.
      /// </summary>
      public static string esri_workflow_allowOnlineConnections =>
        "esri_workflow_allowOnlineConnections";

      public static string esri_workflow_onlineState =>
        "esri_workflow_onlineState";

      public static string esri_workflow_isServerConnectionState =>
        "esri_workflow_isServerConnectionState";

      public static string esri_workflow_workflowIndividualDataWorkspaceState =>
        "esri_workflow_workflowIndividualDataWorkspaceState";

      public static string esri_workflow_workflowCreateJobUserPrivilegeState =>
        "esri_workflow_workflowCreateJobUserPrivilegeState";

      public static string esri_workflow_workflowAssignAnyJobUserPrivilegeState =>
        "esri_workflow_workflowAssignAnyJobUserPrivilegeState";

      public static string esri_workflow_workflowExportJobsUserPrivilegeState =>
        "esri_workflow_workflowExportJobsUserPrivilegeState";

      public static string esri_workflow_workflowCloseJobUserPrivilegeState =>
        "esri_workflow_workflowCloseJobUserPrivilegeState";

      public static string esri_workflow_workflowCanSubscribeToNotificationsUserPrivilegeState =>
        "esri_workflow_workflowCanSubscribeToNotificationsUserPrivilegeState";

      public static string esri_workflow_workflowUpdatePropertiesUserPrivilegeState =>
        "esri_workflow_workflowUpdatePropertiesUserPrivilegeState";

      public static string esri_workflow_workflowManagerAOIUserPrivilegeState =>
        "esri_workflow_workflowManagerAOIUserPrivilegeState";

      /// <summary>
      /// CloseJobEnabledState and ExportCSVEnabledState start upper case after the prefix. The
      /// related privilege keys embed CloseJob and ExportJobs inside the
      /// workflow...UserPrivilegeState form instead. These are two distinct families of strings
      /// that must not be swapped.
      /// </summary>
      public static string esri_workflow_CloseJobEnabledState =>
        "esri_workflow_CloseJobEnabledState";

      public static string esri_workflow_ExportCSVEnabledState =>
        "esri_workflow_ExportCSVEnabledState";

      public static string esri_workflow_defineAOIBufferState =>
        "esri_workflow_defineAOIBufferState";

      #endregion

      #region Add-in ID: esri_workflow (workflow)

      public static string esri_workflow_unimplementedState =>
        "esri_workflow_unimplementedState";

      /// <summary>
      /// These two members are indented one space deeper than their neighbours. The extra
      /// whitespace lies outside the literal and has no effect on the value.
      /// </summary>
      public static string esri_workflow_assignJobToSelfState =>
         "esri_workflow_assignJobToSelfState";

      public static string esri_workflow_jobExecutingState =>
         "esri_workflow_jobExecutingState";

      #endregion

      #region Add-in ID: esri_workflow (workflow)

      /// <summary>
      /// This last workflow region mixes further privilege keys with
      /// esri_workflow_inWorkflowTabState, which does not follow the privilege form. The two
      /// #endregion lines after it close this region and the enclosing esri_workflow section, and
      /// State's closing brace follows them.
      /// </summary>
      public static string esri_workflow_workflowCanTakeJobsOfflineUserPrivilegeState =>
        "esri_workflow_workflowCanTakeJobsOfflineUserPrivilegeState";

      public static string esri_workflow_inWorkflowTabState =>
        "esri_workflow_inWorkflowTabState";

      public static string esri_workflow_workflowDeleteJobsUserPrivilegeState =>
        "esri_workflow_workflowDeleteJobsUserPrivilegeState";

      public static string esri_workflow_workflowDeleteVersionUserPrivilegeState =>
        "esri_workflow_workflowDeleteVersionUserPrivilegeState";

      public static string esri_workflow_workflowDeleteMXDUserPrivilegeState =>
        "esri_workflow_workflowDeleteMXDUserPrivilegeState";

      #endregion
      #endregion
    }

    /// <summary>
    /// Checkbox is a direct member of DAML, declared after State closes, so its keys are read as
    /// DAML.Checkbox.name, not through State. It is not partial, so every checkbox key must be
    /// declared in this class body; a partial declaration of the same class elsewhere would fail to
    /// compile. Each member's summary repeats its literal and does not update itself, so a changed
    /// literal needs its summary changed too. Spellings such as
    /// esri_layouts_numbersFractionalCharecter are the exact values and must be kept as written.
    /// </summary>
    public static class Checkbox
    {
      #region checkbox: esri_core_projectViewLayoutCheckBoxOpen
      /// <summary>"esri_core_projectViewLayoutCheckBoxOpen"</summary>
      public static string esri_core_projectViewLayoutCheckBoxOpen => "esri_core_projectViewLayoutCheckBoxOpen";
      #endregion
      #region checkbox: esri_core_projectViewOptionsSearchOrg
      /// <summary>"esri_core_projectViewOptionsSearchOrg"</summary>
      public static string esri_core_projectViewOptionsSearchOrg => "esri_core_projectViewOptionsSearchOrg";
      #endregion
      #region checkbox: esri_core_projectViewShowTooltips
      /// <summary>"esri_core_projectViewShowTooltips"</summary>
      public static string esri_core_projectViewShowTooltips => "esri_core_projectViewShowTooltips";
      #endregion
      #region checkbox: esri_core_projectViewLayoutBrowseDetail
      /// <summary>"esri_core_projectViewLayoutBrowseDetail"</summary>
      public static string esri_core_projectViewLayoutBrowseDetail => "esri_core_projectViewLayoutBrowseDetail";
      #endregion
      #region checkbox: esri_core_previewShowBasemap
      /// <summary>"esri_core_previewShowBasemap"</summary>
      public static string esri_core_previewShowBasemap => "esri_core_previewShowBasemap";
      #endregion
      #region checkbox: esri_layouts_showHideRulersCheck
      /// <summary>"esri_layouts_showHideRulersCheck"</summary>
      public static string esri_layouts_showHideRulersCheck => "esri_layouts_showHideRulersCheck";
      #endregion
      #region checkbox: esri_layouts_showHideGuidesCheck
      /// <summary>"esri_layouts_showHideGuidesCheck"</summary>
      public static string esri_layouts_showHideGuidesCheck => "esri_layouts_showHideGuidesCheck";
      #endregion
      #region checkbox: esri_layouts_fixedFrame
      /// <summary>"esri_layouts_fixedFrame"</summary>
      public static string esri_layouts_fixedFrame => "esri_layouts_fixedFrame";
      #endregion
      #region checkbox: esri_layouts_divisionsBeforeZero
      /// <summary>"esri_layouts_divisionsBeforeZero"</summary>
      public static string esri_layouts_divisionsBeforeZero => "esri_layouts_divisionsBeforeZero";
      #endregion
      #region checkbox: esri_layouts_numbersFractionalCharecter
      /// <summary>"esri_layouts_numbersFractionalCharecter"</summary>
      public static string esri_layouts_numbersFractionalCharecter => "esri_layouts_numbersFractionalCharecter";
      #endregion
      #region checkbox: esri_mapping_labelClassEnableCheckBox
      /// <summary>"esri_mapping_labelClassEnableCheckBox"</summary>
      public static string esri_mapping_labelClassEnableCheckBox => "esri_mapping_labelClassEnableCheckBox";
      #endregion
      #region checkbox: esri_mapping_rangeSingleValueCheckBox
      /// <summary>"esri_mapping_rangeSingleValueCheckBox"</summary>
      public static string esri_mapping_rangeSingleValueCheckBox => "esri_mapping_rangeSingleValueCheckBox";
      #endregion
      #region checkbox: esri_workflow_bufferCheckBox
      /// <summary>"esri_workflow_bufferCheckBox"</summary>
      public static string esri_workflow_bufferCheckBox => "esri_workflow_bufferCheckBox";
      #endregion
      #region checkbox: esri_workflow_mergeCheckBox
      /// <summary>"esri_workflow_mergeCheckBox"</summary>
      public static string esri_workflow_mergeCheckBox => "esri_workflow_mergeCheckBox";
      #endregion
    }
    /// <summary>
    /// The class name is spelled Customcontrol with a lower-case second c. C# identifiers are
    /// case-sensitive, so DAML.CustomControl does not name this class. Like Checkbox, it is not
    /// partial and holds its whole member list here, and each summary must track its literal by
    /// hand. The members are not grouped in any order the code depends on, so a new key can go
    /// anywhere in the body as long as its identifier is unique.
    /// </summary>
    public static class Customcontrol
    {
      #region customControl: esri_core_undoHistory
      /// <summary>"esri_core_undoHistory"</summary>
      public static string esri_core_undoHistory => "esri_core_undoHistory";
      #endregion
      #region customControl: esri_core_redoHistory
      /// <summary>"esri_core_redoHistory"</summary>
      public static string esri_core_redoHistory => "esri_core_redoHistory";
      #endregion
      #region customControl: esri_core_signOnControl
      /// <summary>"esri_core_signOnControl"</summary>
      public static string esri_core_signOnControl => "esri_core_signOnControl";
      #endregion
      #region customControl: esri_core_notificationControl
      /// <summary>"esri_core_notificationControl"</summary>
      public static string esri_core_notificationControl => "esri_core_notificationControl";
      #endregion
      #region customControl: esri_dataReviewer_RunRules
      /// <summary>"esri_dataReviewer_RunRules"</summary>
      public static string esri_dataReviewer_RunRules => "esri_dataReviewer_RunRules";
      #endregion
      #region customControl: esri_dataReviewer_ValidationResultsHistory
      /// <summary>"esri_dataReviewer_ValidationResultsHistory"</summary>
      public static string esri_dataReviewer_ValidationResultsHistory => "esri_dataReviewer_ValidationResultsHistory";
      #endregion
      #region customControl: esri_dataReviewer_Symbolize
      /// <summary>"esri_dataReviewer_Symbolize"</summary>
      public static string esri_dataReviewer_Symbolize => "esri_dataReviewer_Symbolize";
      #endregion
      #region customControl: esri_dataReviewer_FlagMissingFeatures
      /// <summary>"esri_dataReviewer_FlagMissingFeatures"</summary>
      public static string esri_dataReviewer_FlagMissingFeatures => "esri_dataReviewer_FlagMissingFeatures";
      #endregion
      #region customControl: esri_editing_TopologySelectionComboBox
      /// <summary>"esri_editing_TopologySelectionComboBox"</summary>
      public static string esri_editing_TopologySelectionComboBox => "esri_editing_TopologySelectionComboBox";
      #endregion
      #region customControl: esri_editing_currentZSplitButton
      /// <summary>"esri_editing_currentZSplitButton"</summary>
      public static string esri_editing_currentZSplitButton => "esri_editing_currentZSplitButton";
      #endregion
      #region customControl: esri_editing_mapSurfacesComboBox
      /// <summary>"esri_editing_mapSurfacesComboBox"</summary>
      public static string esri_editing_mapSurfacesComboBox => "esri_editing_mapSurfacesComboBox";
      #endregion
      #region customControl: esri_editing_ElevationEntryBox
      /// <summary>"esri_editing_ElevationEntryBox"</summary>
      public static string esri_editing_ElevationEntryBox => "esri_editing_ElevationEntryBox";
      #endregion
      #region customControl: esri_editing_ElevationTools
      /// <summary>"esri_editing_ElevationTools"</summary>
      public static string esri_editing_ElevationTools => "esri_editing_ElevationTools";
      #endregion
      #region customControl: esri_editing_activeParcelRecord
      /// <summary>"esri_editing_activeParcelRecord"</summary>
      public static string esri_editing_activeParcelRecord => "esri_editing_activeParcelRecord";
      #endregion
      #region customControl: esri_modelbuilder_labelTextColorGallery
      /// <summary>"esri_modelbuilder_labelTextColorGallery"</summary>
      public static string esri_modelbuilder_labelTextColorGallery => "esri_modelbuilder_labelTextColorGallery";
      #endregion
      #region customControl: esri_geoprocessing_Start
      /// <summary>"esri_geoprocessing_Start"</summary>
      public static string esri_geoprocessing_Start => "esri_geoprocessing_Start";
      #endregion
      #region customControl: esri_geoprocessingAnalysisButton_readytouse
      /// <summary>"esri_geoprocessingAnalysisButton_readytouse"</summary>
      public static string esri_geoprocessingAnalysisButton_readytouse => "esri_geoprocessingAnalysisButton_readytouse";
      #endregion
      #region customControl: esri_geoprocessingAnalysisButton_feature
      /// <summary>"esri_geoprocessingAnalysisButton_feature"</summary>
      public static string esri_geoprocessingAnalysisButton_feature => "esri_geoprocessingAnalysisButton_feature";
      #endregion
      #region customControl: esri_geoprocessingAnalysisButton_raster
      /// <summary>"esri_geoprocessingAnalysisButton_raster"</summary>
      public static string esri_geoprocessingAnalysisButton_raster => "esri_geoprocessingAnalysisButton_raster";
      #endregion
      #region customControl: esri_layouts_sizeAndPositionControl
      /// <summary>"esri_layouts_sizeAndPositionControl"</summary>
      public static string esri_layouts_sizeAndPositionControl => "esri_layouts_sizeAndPositionControl";
      #endregion
      #region customControl: esri_layouts_meterReferenceColorGallery
      /// <summary>"esri_layouts_meterReferenceColorGallery"</summary>
      public static string esri_layouts_meterReferenceColorGallery => "esri_layouts_meterReferenceColorGallery";
      #endregion
      #region customControl: esri_layouts_disabledColorGallery
      /// <summary>"esri_layouts_disabledColorGallery"</summary>
      public static string esri_layouts_disabledColorGallery => "esri_layouts_disabledColorGallery";
      #endregion
      #region customControl: esri_layouts_fillColorGallery
      /// <summary>"esri_layouts_fillColorGallery"</summary>
      public static string esri_layouts_fillColorGallery => "esri_layouts_fillColorGallery";
      #endregion
      #region customControl: esri_layouts_lineColorGallery
      /// <summary>"esri_layouts_lineColorGallery"</summary>
      public static string esri_layouts_lineColorGallery => "esri_layouts_lineColorGallery";
      #endregion
      #region customControl: esri_layouts_textColorGallery
      /// <summary>"esri_layouts_textColorGallery"</summary>
      public static string esri_layouts_textColorGallery => "esri_layouts_textColorGallery";
      #endregion
      #region customControl: esri_layouts_textSymbolFontControl
      /// <summary>"esri_layouts_textSymbolFontControl"</summary>
      public static string esri_layouts_textSymbolFontControl => "esri_layouts_textSymbolFontControl";
      #endregion
      #region customControl: esri_mapping_labelClassNameComboBox
      /// <summary>"esri_mapping_labelClassNameComboBox"</summary>
      public static string esri_mapping_labelClassNameComboBox => "esri_mapping_labelClassNameComboBox";
      #endregion
      #region customControl: esri_mapping_labelClassOutBeyondComboBox
      /// <summary>"esri_mapping_labelClassOutBeyondComboBox"</summary>
      public static string esri_mapping_labelClassOutBeyondComboBox => "esri_mapping_labelClassOutBeyondComboBox";
      #endregion
      #region customControl: esri_mapping_labelClassInBeyondComboBox
      /// <summary>"esri_mapping_labelClassInBeyondComboBox"</summary>
      public static string esri_mapping_labelClassInBeyondComboBox => "esri_mapping_labelClassInBeyondComboBox";
      #endregion
      #region customControl: esri_mapping_labelClassFontControl
      /// <summary>"esri_mapping_labelClassFontControl"</summary>
      public static string esri_mapping_labelClassFontControl => "esri_mapping_labelClassFontControl";
      #endregion
      #region customControl: esri_mapping_labelTextSymbolColorPicker
      /// <summary>"esri_mapping_labelTextSymbolColorPicker"</summary>
      public static string esri_mapping_labelTextSymbolColorPicker => "esri_mapping_labelTextSymbolColorPicker";
      #endregion
      #region customControl: esri_mapping_snappingSplitButton
      /// <summary>"esri_mapping_snappingSplitButton"</summary>
      public static string esri_mapping_snappingSplitButton => "esri_mapping_snappingSplitButton";
      #endregion
      #region customControl: esri_mapping_currentRangeControl
      /// <summary>"esri_mapping_currentRangeControl"</summary>
      public static string esri_mapping_currentRangeControl => "esri_mapping_currentRangeControl";
      #endregion
      #region customControl: esri_mapping_rangeStepControl
      /// <summary>"esri_mapping_rangeStepControl"</summary>
      public static string esri_mapping_rangeStepControl => "esri_mapping_rangeStepControl";
      #endregion
      #region customControl: esri_mapping_rangePlaybackSpeedControl
      /// <summary>"esri_mapping_rangePlaybackSpeedControl"</summary>
      public static string esri_mapping_rangePlaybackSpeedControl => "esri_mapping_rangePlaybackSpeedControl";
      #endregion
      #region customControl: esri_mapping_fullRangeControl
      /// <summary>"esri_mapping_fullRangeControl"</summary>
      public static string esri_mapping_fullRangeControl => "esri_mapping_fullRangeControl";
      #endregion
      #region customControl: esri_mapping_currentTimeControl
      /// <summary>"esri_mapping_currentTimeControl"</summary>
      public static string esri_mapping_currentTimeControl => "esri_mapping_currentTimeControl";
      #endregion
      #region customControl: esri_mapping_TimeStepControl
      /// <summary>"esri_mapping_TimeStepControl"</summary>
      public static string esri_mapping_TimeStepControl => "esri_mapping_TimeStepControl";
      #endregion
      #region customControl: esri_mapping_TimePlaybackSpeedControl
      /// <summary>"esri_mapping_TimePlaybackSpeedControl"</summary>
      public static string esri_mapping_TimePlaybackSpeedControl => "esri_mapping_TimePlaybackSpeedControl";
      #endregion
      #region customControl: esri_mapping_fullTimeControl
      /// <summary>"esri_mapping_fullTimeControl"</summary>
      public static string esri_mapping_fullTimeControl => "esri_mapping_fullTimeControl";
      #endregion
      #region customControl: esri_mapping_timeZoneControl
      /// <summary>"esri_mapping_timeZoneControl"</summary>
      public static string esri_mapping_timeZoneControl => "esri_mapping_timeZoneControl";
      #endregion
      #region customControl: esri_mapping_timeSnappingControl
      /// <summary>"esri_mapping_timeSnappingControl"</summary>
      public static string esri_mapping_timeSnappingControl => "esri_mapping_timeSnappingControl";
      #endregion
      #region customControl: esri_mapping_animationAppendControl
      /// <summary>"esri_mapping_animationAppendControl"</summary>
      public static string esri_mapping_animationAppendControl => "esri_mapping_animationAppendControl";
      #endregion
      #region customControl: esri_mapping_animationKeyframeControl
      /// <summary>"esri_mapping_animationKeyframeControl"</summary>
      public static string esri_mapping_animationKeyframeControl => "esri_mapping_animationKeyframeControl";
      #endregion
      #region customControl: esri_mapping_animationPlaybackControl
      /// <summary>"esri_mapping_animationPlaybackControl"</summary>
      public static string esri_mapping_animationPlaybackControl => "esri_mapping_animationPlaybackControl";
      #endregion
      #region customControl: esri_mapping_animationOverlayControl
      /// <summary>"esri_mapping_animationOverlayControl"</summary>
      public static string esri_mapping_animationOverlayControl => "esri_mapping_animationOverlayControl";
      #endregion
      #region customControl: esri_mapping_layerOutBeyondComboBox
      /// <summary>"esri_mapping_layerOutBeyondComboBox"</summary>
      public static string esri_mapping_layerOutBeyondComboBox => "esri_mapping_layerOutBeyondComboBox";
      #endregion
      #region customControl: esri_mapping_layerInBeyondComboBox
      /// <summary>"esri_mapping_layerInBeyondComboBox"</summary>
      public static string esri_mapping_layerInBeyondComboBox => "esri_mapping_layerInBeyondComboBox";
      #endregion
      #region customControl: esri_mapping_layerTransparency
      /// <summary>"esri_mapping_layerTransparency"</summary>
      public static string esri_mapping_layerTransparency => "esri_mapping_layerTransparency";
      #endregion
      #region customControl: esri_mapping_layerMasking
      /// <summary>"esri_mapping_layerMasking"</summary>
      public static string esri_mapping_layerMasking => "esri_mapping_layerMasking";
      #endregion
      #region customControl: esri_mapping_layerExtrusionFieldAndUnit
      /// <summary>"esri_mapping_layerExtrusionFieldAndUnit"</summary>
      public static string esri_mapping_layerExtrusionFieldAndUnit => "esri_mapping_layerExtrusionFieldAndUnit";
      #endregion
      #region customControl: esri_mapping_layerBrightness
      /// <summary>"esri_mapping_layerBrightness"</summary>
      public static string esri_mapping_layerBrightness => "esri_mapping_layerBrightness";
      #endregion
      #region customControl: esri_mapping_layerContrast
      /// <summary>"esri_mapping_layerContrast"</summary>
      public static string esri_mapping_layerContrast => "esri_mapping_layerContrast";
      #endregion
      #region customControl: esri_mapping_layerGamma
      /// <summary>"esri_mapping_layerGamma"</summary>
      public static string esri_mapping_layerGamma => "esri_mapping_layerGamma";
      #endregion
      #region customControl: esri_mapping_rasterLayerCompression
      /// <summary>"esri_mapping_rasterLayerCompression"</summary>
      public static string esri_mapping_rasterLayerCompression => "esri_mapping_rasterLayerCompression";
      #endregion
      #region customControl: esri_mapping_rasterStretchDRA
      /// <summary>"esri_mapping_rasterStretchDRA"</summary>
      public static string esri_mapping_rasterStretchDRA => "esri_mapping_rasterStretchDRA";
      #endregion
      #region customControl: esri_mapping_streamingDataCustomControl
      /// <summary>"esri_mapping_streamingDataCustomControl"</summary>
      public static string esri_mapping_streamingDataCustomControl => "esri_mapping_streamingDataCustomControl";
      #endregion
    }
    /// <summary>
    /// Dockpane follows the same layout as Checkbox and Customcontrol: a non-partial class directly
    /// inside DAML, one get-only property per key, each returning its own name. The Category class
    /// after it is declared partial, so unlike these three it can gain members from other files.
    /// Its keys are read as DAML.Category.name, in the same way as the other groups.
    /// </summary>
    public static class Dockpane
    {
      #region dockPane: esri_core_projectDockPane
      /// <summary>"esri_core_projectDockPane"</summary>
      public static string esri_core_projectDockPane => "esri_core_projectDockPane";
      #endregion
      #region dockPane: esri_core_contentsDockPane
      /// <summary>"esri_core_contentsDockPane"</summary>
      public static string esri_core_contentsDockPane => "esri_core_contentsDockPane";
      #endregion
      #region dockPane: esri_core_notificationDockPane
      /// <summary>"esri_core_notificationDockPane"</summary>
      public static string esri_core_notificationDockPane => "esri_core_notificationDockPane";
      #endregion
      #region dockPane: esri_dataReviewer_reviewerResultsDockPane
      /// <summary>"esri_dataReviewer_reviewerResultsDockPane"</summary>
      public static string esri_dataReviewer_reviewerResultsDockPane => "esri_dataReviewer_reviewerResultsDockPane";
      #endregion
      #region dockPane: esri_dataReviewer_ResultsPaneAttributeEditor
      /// <summary>"esri_dataReviewer_ResultsPaneAttributeEditor"</summary>
      public static string esri_dataReviewer_ResultsPaneAttributeEditor => "esri_dataReviewer_ResultsPaneAttributeEditor";
      #endregion
      #region dockPane: esri_dataReviewer_evaluateFeaturesPane
      /// <summary>"esri_dataReviewer_evaluateFeaturesPane"</summary>
      public static string esri_dataReviewer_evaluateFeaturesPane => "esri_dataReviewer_evaluateFeaturesPane";
      #endregion
      #region dockPane: esri_mapping_MapToolDockPane
      /// <summary>"esri_mapping_MapToolDockPane"</summary>
      public static string esri_mapping_MapToolDockPane => "esri_mapping_MapToolDockPane";
      #endregion
      #region dockPane: esri_editing_AttributesDockPane
      /// <summary>"esri_editing_AttributesDockPane"</summary>
      public static string esri_editing_AttributesDockPane => "esri_editing_AttributesDockPane";
      #endregion
      #region dockPane: esri_editing_rematchAddressesDockPane
      /// <summary>"esri_editing_rematchAddressesDockPane"</summary>
      public static string esri_editing_rematchAddressesDockPane => "esri_editing_rematchAddressesDockPane";
      #endregion
      #region dockPane: esri_editing_CreateFeaturesDockPane
      /// <summary>"esri_editing_CreateFeaturesDockPane"</summary>
      public static string esri_editing_CreateFeaturesDockPane => "esri_editing_CreateFeaturesDockPane";
      #endregion
      #region dockPane: esri_editing_EditFeaturesDockPane
      /// <summary>"esri_editing_EditFeaturesDockPane"</summary>
      public static string esri_editing_EditFeaturesDockPane => "esri_editing_EditFeaturesDockPane";
      #endregion
      #region dockPane: esri_editing_ManageTemplatesDockPane
      /// <summary>"esri_editing_ManageTemplatesDockPane"</summary>
      public static string esri_editing_ManageTemplatesDockPane => "esri_editing_ManageTemplatesDockPane";
      #endregion
      #region dockPane: esri_editing_ErrorInspectorDockPane
      /// <summary>"esri_editing_ErrorInspectorDockPane"</summary>
      public static string esri_editing_ErrorInspectorDockPane => "esri_editing_ErrorInspectorDockPane";
      #endregion
      #region dockPane: esri_editing_RecordsDockPane
      /// <summary>"esri_editing_RecordsDockPane"</summary>
      public static string esri_editing_RecordsDockPane => "esri_editing_RecordsDockPane";
      #endregion
      #region dockPane: esri_geoprocessing_toolBoxes
      /// <summary>"esri_geoprocessing_toolBoxes"</summary>
      public static string esri_geoprocessing_toolBoxes => "esri_geoprocessing_toolBoxes";
      #endregion
      #region dockPane: esri_geoprocessing_pythonWindow
      /// <summary>"esri_geoprocessing_pythonWindow"</summary>
      public static string esri_geoprocessing_pythonWindow => "esri_geoprocessing_pythonWindow";
      #endregion
      #region dockPane: esri_layouts_elementDockPane
      /// <summary>"esri_layouts_elementDockPane"</summary>
      public static string esri_layouts_elementDockPane => "esri_layouts_elementDockPane";
      #endregion
      #region dockPane: esri_mapping_bookmarksManagerDockPane
      /// <summary>"esri_mapping_bookmarksManagerDockPane"</summary>
      public static string esri_mapping_bookmarksManagerDockPane => "esri_mapping_bookmarksManagerDockPane";
      #endregion
      #region dockPane: esri_mapping_symbologyDockPane
      /// <summary>"esri_mapping_symbologyDockPane"</summary>
      public static string esri_mapping_symbologyDockPane => "esri_mapping_symbologyDockPane";
      #endregion
      #region dockPane: esri_mapping_labelClassDockPane
      /// <summary>"esri_mapping_labelClassDockPane"</summary>
      public static string esri_mapping_labelClassDockPane => "esri_mapping_labelClassDockPane";
      #endregion
      #region dockPane: esri_mapping_popupsDockPane
      /// <summary>"esri_mapping_popupsDockPane"</summary>
      public static string esri_mapping_popupsDockPane => "esri_mapping_popupsDockPane";
      #endregion
      #region dockPane: esri_mapping_locateDockPane
      /// <summary>"esri_mapping_locateDockPane"</summary>
      public static string esri_mapping_locateDockPane => "esri_mapping_locateDockPane";
      #endregion
      #region dockPane: esri_mapping_geocodeTableDockPane
      /// <summary>"esri_mapping_geocodeTableDockPane"</summary>
      public static string esri_mapping_geocodeTableDockPane => "esri_mapping_geocodeTableDockPane";
      #endregion
      #region dockPane: esri_mapping_animationDockPane
      /// <summary>"esri_mapping_animationDockPane"</summary>
      public static string esri_mapping_animationDockPane => "esri_mapping_animationDockPane";
      #endregion
      #region dockPane: esri_mapping_animationEditorDockPane
      /// <summary>"esri_mapping_animationEditorDockPane"</summary>
      public static string esri_mapping_animationEditorDockPane => "esri_mapping_animationEditorDockPane";
      #endregion
      #region dockPane: esri_mapping_animationPreviewDockPane
      /// <summary>"esri_mapping_animationPreviewDockPane"</summary>
      public static string esri_mapping_animationPreviewDockPane => "esri_mapping_animationPreviewDockPane";
      #endregion
      #region dockPane: esri_mapping_animationTimelineDockPane
      /// <summary>"esri_mapping_animationTimelineDockPane"</summary>
      public static string esri_mapping_animationTimelineDockPane => "esri_mapping_animationTimelineDockPane";
      #endregion
      #region dockPane: esri_mapping_temporalViewerDockPane
      /// <summary>"esri_mapping_temporalViewerDockPane"</summary>
      public static string esri_mapping_temporalViewerDockPane => "esri_mapping_temporalViewerDockPane";
      #endregion
      #region dockPane: esri_mapping_annotationDockPane
      /// <summary>"esri_mapping_annotationDockPane"</summary>
      public static string esri_mapping_annotationDockPane => "esri_mapping_annotationDockPane";
      #endregion
      #region dockPane: esri_mapping_annotationClassCreateDockPane
      /// <summary>"esri_mapping_annotationClassCreateDockPane"</summary>
      public static string esri_mapping_annotationClassCreateDockPane => "esri_mapping_annotationClassCreateDockPane";
      #endregion
      #region dockPane: esri_mapping_interactiveAnalysisDockPane
      /// <summary>"esri_mapping_interactiveAnalysisDockPane"</summary>
      public static string esri_mapping_interactiveAnalysisDockPane => "esri_mapping_interactiveAnalysisDockPane";
      #endregion
      #region dockPane: esri_taskassistant_TaskAssistantDockPane
      /// <summary>"esri_taskassistant_TaskAssistantDockPane"</summary>
      public static string esri_taskassistant_TaskAssistantDockPane => "esri_taskassistant_TaskAssistantDockPane";
      #endregion
      #region dockPane: esri_taskassistant_TaskDesignerDockPane
      /// <summary>"esri_taskassistant_TaskDesignerDockPane"</summary>
      public static string esri_taskassistant_TaskDesignerDockPane => "esri_taskassistant_TaskDesignerDockPane";
      #endregion
      #region dockPane: esri_workflow_attachmentsDockPane
      /// <summary>"esri_workflow_attachmentsDockPane"</summary>
      public static string esri_workflow_attachmentsDockPane => "esri_workflow_attachmentsDockPane";
      #endregion
      #region dockPane: esri_workflow_jobPropertiesDockPane
      /// <summary>"esri_workflow_jobPropertiesDockPane"</summary>
      public static string esri_workflow_jobPropertiesDockPane => "esri_workflow_jobPropertiesDockPane";
      #endregion
      #region dockPane: esri_workflow_userConfigurationDockPane
      /// <summary>"esri_workflow_userConfigurationDockPane"</summary>
      public static string esri_workflow_userConfigurationDockPane => "esri_workflow_userConfigurationDockPane";
      #endregion
      #region dockPane: esri_workflow_workerDockPane
      /// <summary>"esri_workflow_workerDockPane"</summary>
      public static string esri_workflow_workerDockPane => "esri_workflow_workerDockPane";
      #endregion
    }
    public static partial class Category
    {
      #region category: esri_core_projectContainers
      /// <summary>"esri_core_projectContainers"</summary>
      public static string esri_core_projectContainers => "esri_core_projectContainers";
      #endregion
      #region category: esri_itemInfoType
      /// <summary>"esri_itemInfoType"</summary>
      public static string esri_itemInfoType => "esri_itemInfoType";
      #endregion
      #region category: esri_browseDialogFilters
      /// <summary>"esri_browseDialogFilters"</summary>
      public static string esri_browseDialogFilters => "esri_browseDialogFilters";
      #endregion
      #region category: esri_browsePlaces
      /// <summary>"esri_browsePlaces"</summary>
      public static string esri_browsePlaces => "esri_browsePlaces";
      #endregion
      #region category: esri_embeddableControls
      /// <summary>"esri_embeddableControls"</summary>
      public static string esri_embeddableControls => "esri_embeddableControls";
      #endregion
      #region category: esri_tasks_embeddableControls
      /// <summary>"esri_tasks_embeddableControls"</summary>
      public static string esri_tasks_embeddableControls => "esri_tasks_embeddableControls";
      #endregion
      #region category: esri_core_dataTemplates
      /// <summary>"esri_core_dataTemplates"</summary>
      public static string esri_core_dataTemplates => "esri_core_dataTemplates";
      #endregion
      #region category: esri_core_multiSelectRecognizer
      /// <summary>"esri_core_multiSelectRecognizer"</summary>
      public static string esri_core_multiSelectRecognizer => "esri_core_multiSelectRecognizer";
      #endregion
      #region category: esri_core_itemCategories
      /// <summary>"esri_core_itemCategories"</summary>
      public static string esri_core_itemCategories => "esri_core_itemCategories";
      #endregion
      #region category: esri_core_projectViewProviders
      /// <summary>"esri_core_projectViewProviders"</summary>
      public static string esri_core_projectViewProviders => "esri_core_projectViewProviders";
      #endregion
      #region category: esri_project_historyControls
      /// <summary>"esri_project_historyControls"</summary>
      public static string esri_project_historyControls => "esri_project_historyControls";
      #endregion
      #region category: esri_sharingCategory
      /// <summary>"esri_sharingCategory"</summary>
      public static string esri_sharingCategory => "esri_sharingCategory";
      #endregion
      #region category: esri_editing_construction_tool_group
      /// <summary>"esri_editing_construction_tool_group"</summary>
      public static string esri_editing_construction_tool_group => "esri_editing_construction_tool_group";
      #endregion
      #region category: esri_editing_construction_point
      /// <summary>"esri_editing_construction_point"</summary>
      public static string esri_editing_construction_point => "esri_editing_construction_point";
      #endregion
      #region category: esri_editing_construction_multipoint
      /// <summary>"esri_editing_construction_multipoint"</summary>
      public static string esri_editing_construction_multipoint => "esri_editing_construction_multipoint";
      #endregion
      #region category: esri_editing_construction_polyline
      /// <summary>"esri_editing_construction_polyline"</summary>
      public static string esri_editing_construction_polyline => "esri_editing_construction_polyline";
      #endregion
      #region category: esri_editing_construction_polygon
      /// <summary>"esri_editing_construction_polygon"</summary>
      public static string esri_editing_construction_polygon => "esri_editing_construction_polygon";
      #endregion
      #region category: esri_editing_construction_multipatch
      /// <summary>"esri_editing_construction_multipatch"</summary>
      public static string esri_editing_construction_multipatch => "esri_editing_construction_multipatch";
      #endregion
      #region category: esri_editing_construction_annotation
      /// <summary>"esri_editing_construction_annotation"</summary>
      public static string esri_editing_construction_annotation => "esri_editing_construction_annotation";
      #endregion
      #region category: esri_editing_tool_options
      /// <summary>"esri_editing_tool_options"</summary>
      public static string esri_editing_tool_options => "esri_editing_tool_options";
      #endregion
      #region category: esri_editing_ErrorInspector_ErrorTypes
      /// <summary>"esri_editing_ErrorInspector_ErrorTypes"</summary>
      public static string esri_editing_ErrorInspector_ErrorTypes => "esri_editing_ErrorInspector_ErrorTypes";
      #endregion
      #region category: esri_editing_ErrorInspector_Tabs
      /// <summary>"esri_editing_ErrorInspector_Tabs"</summary>
      public static string esri_editing_ErrorInspector_Tabs => "esri_editing_ErrorInspector_Tabs";
      #endregion
      #region category: esri_editing_TemplateGroup_BuilderMethods
      /// <summary>"esri_editing_TemplateGroup_BuilderMethods"</summary>
      public static string esri_editing_TemplateGroup_BuilderMethods => "esri_editing_TemplateGroup_BuilderMethods";
      #endregion
      #region category: esri_editing_CommandList
      /// <summary>"esri_editing_CommandList"</summary>
      public static string esri_editing_CommandList => "esri_editing_CommandList";
      #endregion
    }
  }
}
