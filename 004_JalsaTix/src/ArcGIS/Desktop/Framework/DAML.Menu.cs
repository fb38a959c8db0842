/*
 * Exposes a fixed catalogue of identifier strings as static read-only properties nested in
 * DAML.Menu, so callers can refer to each identifier through a compile-checked member instead of
 * retyping the literal. Every getter returns a string literal spelled exactly like its own
 * property name. There are no fields, no shared state and no dependence on call order. Because
 * these are properties and not const fields, the values are not constant expressions: they cannot
 * serve as switch case labels or attribute arguments, but callers read the literal at run time
 * rather than a copy baked in when they were compiled.
 */
namespace ArcGIS.Desktop.Framework
{
  using global::ArcGIS.Desktop.Framework;
  using global::ArcGIS.Desktop.Framework.Contracts;
  using global::ArcGIS.Desktop.Framework.Threading.Tasks;
  using global::ArcGIS.Desktop.Layouts;
  using global::ArcGIS.Desktop.Mapping;
  using global::ArcGIS.Desktop.Mapping.Events;
  
  public static partial class DAML
  {
    public static partial class Menu
    {
      /// <summary>
      /// The first of a run of members that share one pattern, so the value of any of them follows
      /// from its name alone. Reading DAML.Menu.esri_favoritesItemDefaultContextMenu yields the
      /// 36-character string esri_favoritesItemDefaultContextMenu, and nameof on the same property
      /// yields an equal string. When adding an entry, keep that match: nothing in this file maps a
      /// name to a value in any other way.
      /// </summary>
      public static string esri_favoritesItemDefaultContextMenu
      {
        // The same literal comes back on every call. C# interns string literals, so repeated reads
        // return one instance, and the result is never null or empty.
        get { return "esri_favoritesItemDefaultContextMenu"; }
      }
      
      /// <summary>
      /// Entries from here through the evaluate-features member share the esri_dataReviewer_
      /// prefix. Equality through == or string.Equals is ordinal and case-sensitive by default, so
      /// a caller comparing against these values must match the exact capitalisation, including the
      /// lower-case d in dataReviewer.
      /// </summary>
      public static string esri_dataReviewer_DataReviewerResourcesContainerMenu
      {
        get { return "esri_dataReviewer_DataReviewerResourcesContainerMenu"; }
      }
      
      /// <summary>
      /// Differs from the resources-container value above only in the middle word, BatchJob versus
      /// Resources. Both end in ContainerMenu, so a suffix test on ContainerMenu matches both and
      /// cannot tell them apart.
      /// </summary>
      public static string esri_dataReviewer_DataReviewerBatchJobContainerMenu
      {
        get { return "esri_dataReviewer_DataReviewerBatchJobContainerMenu"; }
      }
      
      public static string esri_dataReviewer_ReviewResultsContextMenu
      {
        get { return "esri_dataReviewer_ReviewResultsContextMenu"; }
      }
      
      public static string esri_dataReviewer_BatchJobsContextMenu
      {
        get { return "esri_dataReviewer_BatchJobsContextMenu"; }
      }
      
      public static string esri_dataReviewer_ExecuteBatchJobMenu
      {
        get { return "esri_dataReviewer_ExecuteBatchJobMenu"; }
      }
      
      public static string esri_dataReviewer_SessionContextMenu
      {
        get { return "esri_dataReviewer_SessionContextMenu"; }
      }
      
      public static string esri_dataReviewer_ResultsPaneBurgerButtonContextMenu
      {
        get { return "esri_dataReviewer_ResultsPaneBurgerButtonContextMenu"; }
      }
      
      public static string esri_dataReviewer_SelectedResultsContextMenu
      {
        get { return "esri_dataReviewer_SelectedResultsContextMenu"; }
      }
      
      /// <summary>
      /// Unlike its neighbours, this value writes batchJob with a lower-case b after the prefix. A
      /// case-sensitive StartsWith test on esri_dataReviewer_BatchJob matches the batch-job
      /// container value and the BatchJobsContextMenu value but not this one. Changing the spelling
      /// to make them uniform changes the value that callers receive.
      /// </summary>
      public static string esri_dataReviewer_batchJobFolderConnectionMenu
      {
        get { return "esri_dataReviewer_batchJobFolderConnectionMenu"; }
      }
      
      public static string esri_dataReviewer_MetadataResultsContextMenu
      {
        get { return "esri_dataReviewer_MetadataResultsContextMenu"; }
      }
      
      public static string esri_dataReviewer_CommonContextMenu
      {
        get { return "esri_dataReviewer_CommonContextMenu"; }
      }
      
      public static string esri_dataReviewer_SelectedRulesContextMenu
      {
        get { return "esri_dataReviewer_SelectedRulesContextMenu"; }
      }
      
      public static string esri_dataReviewer_EvaluateFeaturesContextMenu
      {
        get { return "esri_dataReviewer_EvaluateFeaturesContextMenu"; }
      }
      
      /// <summary>
      /// Start of the esri_editing_ entries, which run without a break down to the topology
      /// fix-tool member. This grid value has no segment between the prefix and its GridContextMenu
      /// ending, unlike the Attributes_ family that follows.
      /// </summary>
      public static string esri_editing_GridContextMenu
      {
        get { return "esri_editing_GridContextMenu"; }
      }
      
      /// <summary>
      /// Ten consecutive values begin with esri_editing_Attributes_, from this feature value to the
      /// simple-selection value. The active-template attributes value further down is not among
      /// them, because ActiveTemplate_ comes before Attributes there and no underscore follows
      /// Attributes.
      /// </summary>
      public static string esri_editing_Attributes_FeatureContextMenu
      {
        get { return "esri_editing_Attributes_FeatureContextMenu"; }
      }
      
      public static string esri_editing_Attributes_NonFeatureRowContextMenu
      {
        get { return "esri_editing_Attributes_NonFeatureRowContextMenu"; }
      }
      
      public static string esri_editing_Attributes_LayerContextMenu
      {
        get { return "esri_editing_Attributes_LayerContextMenu"; }
      }
      
      public static string esri_editing_Attributes_TableContextMenu
      {
        get { return "esri_editing_Attributes_TableContextMenu"; }
      }
      
      /// <summary>
      /// The Related values put Related before the target kind. After stripping
      /// esri_editing_Attributes_ and ContextMenu, this value leaves RelatedFeature, while the
      /// plain feature value leaves Feature, so callers must compare the whole remainder and not
      /// just its end.
      /// </summary>
      public static string esri_editing_Attributes_RelatedFeatureContextMenu
      {
        get { return "esri_editing_Attributes_RelatedFeatureContextMenu"; }
      }
      
      public static string esri_editing_Attributes_RelatedNonFeatureRowContextMenu
      {
        get { return "esri_editing_Attributes_RelatedNonFeatureRowContextMenu"; }
      }
      
      /// <summary>
      /// Three Relationship values follow, split by Layer, StandaloneTable and NotInMap. Related
      /// and Relationship share only the stem Relat, so a StartsWith test on
      /// esri_editing_Attributes_Related matches the two Related values above but none of these
      /// three.
      /// </summary>
      public static string esri_editing_Attributes_RelationshipLayerContextMenu
      {
        get { return "esri_editing_Attributes_RelationshipLayerContextMenu"; }
      }
      
      public static string esri_editing_Attributes_RelationshipStandaloneTableContextMenu
      {
        get { return "esri_editing_Attributes_RelationshipStandaloneTableContextMenu"; }
      }
      
      public static string esri_editing_Attributes_RelationshipNotInMapContextMenu
      {
        get { return "esri_editing_Attributes_RelationshipNotInMapContextMenu"; }
      }
      
      public static string esri_editing_Attributes_SimpleSelectionContextMenu
      {
        get { return "esri_editing_Attributes_SimpleSelectionContextMenu"; }
      }
      
      /// <summary>
      /// A worked prefix overlap: this 35-character value is exactly the first 35 characters of the
      /// annotation value on the next property. A caller that matches with StartsWith instead of
      /// full equality would treat the annotation value as this one. Only a whole-string comparison
      /// keeps them apart.
      /// </summary>
      public static string esri_editing_PointSketchContextMenu
      {
        get { return "esri_editing_PointSketchContextMenu"; }
      }
      
      /// <summary>
      /// Annotation comes after ContextMenu here. This is one of the few values that does not end
      /// in ContextMenu, so an EndsWith("ContextMenu") filter skips it, along with the sketch
      /// annotation value below.
      /// </summary>
      public static string esri_editing_PointSketchContextMenuAnnotation
      {
        get { return "esri_editing_PointSketchContextMenuAnnotation"; }
      }
      
      public static string esri_editing_MultipointSketchContextMenu
      {
        get { return "esri_editing_MultipointSketchContextMenu"; }
      }
      
      public static string esri_editing_MultipatchSketchContextMenu
      {
        get { return "esri_editing_MultipatchSketchContextMenu"; }
      }
      
      /// <summary>
      /// The bare sketch value is 30 characters long and is a prefix of the annotation value that
      /// follows. The substring SketchContextMenu appears in nine values, from the point-sketch
      /// member through the tracing member, so Contains cannot single this one out; only exact
      /// equality can.
      /// </summary>
      public static string esri_editing_SketchContextMenu
      {
        get { return "esri_editing_SketchContextMenu"; }
      }
      
      public static string esri_editing_SketchContextMenuAnnotation
      {
        get { return "esri_editing_SketchContextMenuAnnotation"; }
      }
      
      /// <summary>
      /// This value breaks the naming order used around it. The word menu appears as a lower-case
      /// middle segment, and the value ends in PushPullTool. So neither EndsWith("Menu") nor a
      /// case-sensitive Contains("Menu") selects it, and a pattern-based listing of menu
      /// identifiers would miss it.
      /// </summary>
      public static string esri_editing_menu_PushPullTool
      {
        get { return "esri_editing_menu_PushPullTool"; }
      }
      
      public static string esri_editing_SegmentSketchContextMenu
      {
        get { return "esri_editing_SegmentSketchContextMenu"; }
      }
      
      public static string esri_editing_VertexSketchContextMenu
      {
        get { return "esri_editing_VertexSketchContextMenu"; }
      }
      
      public static string esri_editing_TracingSketchContextMenu
      {
        get { return "esri_editing_TracingSketchContextMenu"; }
      }
      
      /// <summary>
      /// annotationCurvatureMenu starts in lower case, while the annotation-edit value on the next
      /// property starts with an upper-case A. Under ordinal comparison the two share nothing
      /// beyond esri_editing_.
      /// </summary>
      public static string esri_editing_annotationCurvatureMenu
      {
        get { return "esri_editing_annotationCurvatureMenu"; }
      }
      
      public static string esri_editing_AnnotationEditContextMenu
      {
        get { return "esri_editing_AnnotationEditContextMenu"; }
      }
      
      /// <summary>
      /// The circle, rectangle and ellipse values differ only in the shape word between
      /// esri_editing_ and ToolContextMenu. The template-tool value further down ends in the same
      /// ToolContextMenu, so a suffix test on it matches four values.
      /// </summary>
      public static string esri_editing_CircleToolContextMenu
      {
        get { return "esri_editing_CircleToolContextMenu"; }
      }
      
      public static string esri_editing_RectangleToolContextMenu
      {
        get { return "esri_editing_RectangleToolContextMenu"; }
      }
      
      public static string esri_editing_EllipseToolContextMenu
      {
        get { return "esri_editing_EllipseToolContextMenu"; }
      }
      
      public static string esri_editing_ChangeSegmentMenu
      {
        get { return "esri_editing_ChangeSegmentMenu"; }
      }
      
      public static string esri_editing_PartMenu
      {
        get { return "esri_editing_PartMenu"; }
      }
      
      public static string esri_editing_ActiveTemplate_AttributesContextMenu
      {
        get { return "esri_editing_ActiveTemplate_AttributesContextMenu"; }
      }
      
      /// <summary>
      /// The CFW and MFT pairs differ only in that segment, so FeatureTemplateContextMenu occurs
      /// twice and GroupTemplateContextMenu occurs under both. The active-template group value
      /// below also ends in GroupTemplateContextMenu, giving three values with that ending.
      /// </summary>
      public static string esri_editing_CFW_FeatureTemplateContextMenu
      {
        get { return "esri_editing_CFW_FeatureTemplateContextMenu"; }
      }
      
      public static string esri_editing_CFW_GroupTemplateContextMenu
      {
        get { return "esri_editing_CFW_GroupTemplateContextMenu"; }
      }
      
      public static string esri_editing_MFT_FeatureTemplateContextMenu
      {
        get { return "esri_editing_MFT_FeatureTemplateContextMenu"; }
      }
      
      public static string esri_editing_MFT_GroupTemplateContextMenu
      {
        get { return "esri_editing_MFT_GroupTemplateContextMenu"; }
      }
      
      public static string esri_editing_TemplateToolContextMenu
      {
        get { return "esri_editing_TemplateToolContextMenu"; }
      }
      
      /// <summary>
      /// MpModelSelector and MpModels both start with Mp but sit under different segments, CFW_ and
      /// ActiveTemplate_. Neither full string is a prefix of the other.
      /// </summary>
      public static string esri_editing_CFW_MpModelSelectorContextMenu
      {
        get { return "esri_editing_CFW_MpModelSelectorContextMenu"; }
      }
      
      public static string esri_editing_ActiveTemplate_MpModelsContextMenu
      {
        get { return "esri_editing_ActiveTemplate_MpModelsContextMenu"; }
      }
      
      public static string esri_editing_ActiveTemplate_GroupTemplateContextMenu
      {
        get { return "esri_editing_ActiveTemplate_GroupTemplateContextMenu"; }
      }
      
      /// <summary>
      /// Four more MFT_ values follow the two template ones, bringing the esri_editing_MFT_ entries
      /// to six. The layer-container and layer values share the stem Layer and then split at
      /// Container versus ContextMenu.
      /// </summary>
      public static string esri_editing_MFT_MapContextMenu
      {
        get { return "esri_editing_MFT_MapContextMenu"; }
      }
      
      public static string esri_editing_MFT_LayerContainerContextMenu
      {
        get { return "esri_editing_MFT_LayerContainerContextMenu"; }
      }
      
      public static string esri_editing_MFT_LayerContextMenu
      {
        get { return "esri_editing_MFT_LayerContextMenu"; }
      }
      
      public static string esri_editing_MFT_StandaloneTableContextMenu
      {
        get { return "esri_editing_MFT_StandaloneTableContextMenu"; }
      }
      
      /// <summary>
      /// A case-sensitive search for BurgerMenu finds only this value and the favorite-commands
      /// value below. The topology error-inspector value writes burgerMenu in lower case right
      /// after the prefix. The data-reviewer results-pane value contains BurgerButton instead.
      /// </summary>
      public static string esri_editing_SystemCommandsBurgerMenu
      {
        get { return "esri_editing_SystemCommandsBurgerMenu"; }
      }
      
      public static string esri_editing_FavoriteCommandsBurgerMenu
      {
        get { return "esri_editing_FavoriteCommandsBurgerMenu"; }
      }
      
      public static string esri_editing_EFW_CommandsMenu
      {
        get { return "esri_editing_EFW_CommandsMenu"; }
      }
      
      /// <summary>
      /// The table values use a lower-case t after the prefix and run through the relates value.
      /// tableJoinsMenu and tableRelatesMenu reappear later under esri_geoprocessing_, so the
      /// ending alone does not identify which entry is meant.
      /// </summary>
      public static string esri_editing_tableSelectionMenu
      {
        get { return "esri_editing_tableSelectionMenu"; }
      }
      
      public static string esri_editing_tableSortMenu
      {
        get { return "esri_editing_tableSortMenu"; }
      }
      
      public static string esri_editing_tableColumnContextMenu
      {
        get { return "esri_editing_tableColumnContextMenu"; }
      }
      
      public static string esri_editing_tableAllRowContextMenu
      {
        get { return "esri_editing_tableAllRowContextMenu"; }
      }
      
      public static string esri_editing_tableSelectedRowContextMenu
      {
        get { return "esri_editing_tableSelectedRowContextMenu"; }
      }
      
      public static string esri_editing_tableJoinsMenu
      {
        get { return "esri_editing_tableJoinsMenu"; }
      }
      
      public static string esri_editing_tableRelatesMenu
      {
        get { return "esri_editing_tableRelatesMenu"; }
      }
      
      /// <summary>
      /// Both rematch values share esri_editing_rematch and then split at Address versus Queries.
      /// Only this first one ends in ContextMenu.
      /// </summary>
      public static string esri_editing_rematchAddressContextMenu
      {
        get { return "esri_editing_rematchAddressContextMenu"; }
      }
      
      public static string esri_editing_rematchQueriesMenu
      {
        get { return "esri_editing_rematchQueriesMenu"; }
      }
      
      /// <summary>
      /// Another prefix overlap: the 17-character esri_editing_data on the next property is the
      /// start of this value, and neither ends in Menu. StartsWith("esri_editing_data") matches
      /// both. An ordinal sort places the shorter value first.
      /// </summary>
      public static string esri_editing_data_subtypeGroupLayer
      {
        get { return "esri_editing_data_subtypeGroupLayer"; }
      }
      
      public static string esri_editing_data
      {
        get { return "esri_editing_data"; }
      }
      
      /// <summary>
      /// These two share esri_editing_traverse and then split immediately, Menu versus
      /// RowContextMenu, so neither is a prefix of the other.
      /// </summary>
      public static string esri_editing_traverseMenu
      {
        get { return "esri_editing_traverseMenu"; }
      }
      
      public static string esri_editing_traverseRowContextMenu
      {
        get { return "esri_editing_traverseRowContextMenu"; }
      }
      
      /// <summary>
      /// This row value is exactly the prefix of the topologySource variant on the next property,
      /// which appends _topologySource after ContextMenu. That variant is the only value here that
      /// continues past ContextMenu with an underscore segment.
      /// </summary>
      public static string esri_editing_errorInspectorRowContextMenu
      {
        get { return "esri_editing_errorInspectorRowContextMenu"; }
      }
      
      public static string esri_editing_errorInspectorRowContextMenu_topologySource
      {
        get { return "esri_editing_errorInspectorRowContextMenu_topologySource"; }
      }
      
      /// <summary>
      /// The same words appear in reverse order: burgerMenu first and errorInspector last. As a
      /// result this value shares only esri_editing_ with the two values above it.
      /// </summary>
      public static string esri_editing_burgerMenu_topologySource_errorInspector
      {
        get { return "esri_editing_burgerMenu_topologySource_errorInspector"; }
      }
      
      /// <summary>
      /// From here to the coincide-point member, every value starts with esri_editing_topology_Rule
      /// and ends with ContextMenu. This first one is the only one whose next word is Feature. All
      /// the others continue with Area, Line or Point.
      /// </summary>
      public static string esri_editing_topology_RuleFeatureLargerThanClusterToleranceContextMenu
      {
        get { return "esri_editing_topology_RuleFeatureLargerThanClusterToleranceContextMenu"; }
      }
      
      /// <summary>
      /// Ten Area rules run from here to the contain-point member. NoOverlap and NoOverlapArea show
      /// a trap repeated across this block: the shorter rule name is the start of the longer one,
      /// though the full strings differ because ContextMenu follows straight after it.
      /// </summary>
      public static string esri_editing_topology_RuleAreaNoGapsContextMenu
      {
        get { return "esri_editing_topology_RuleAreaNoGapsContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaNoOverlapContextMenu
      {
        get { return "esri_editing_topology_RuleAreaNoOverlapContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaCoveredByAreaClassContextMenu
      {
        get { return "esri_editing_topology_RuleAreaCoveredByAreaClassContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaAreaCoverEachOtherContextMenu
      {
        get { return "esri_editing_topology_RuleAreaAreaCoverEachOtherContextMenu"; }
      }
      
      /// <summary>
      /// CoveredByArea is the start of CoveredByAreaClass two properties above. The full strings
      /// split right after CoveredByArea, at ContextMenu versus ClassContextMenu, so exact
      /// comparison is needed to tell them apart.
      /// </summary>
      public static string esri_editing_topology_RuleAreaCoveredByAreaContextMenu
      {
        get { return "esri_editing_topology_RuleAreaCoveredByAreaContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaNoOverlapAreaContextMenu
      {
        get { return "esri_editing_topology_RuleAreaNoOverlapAreaContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaContainOnePointContextMenu
      {
        get { return "esri_editing_topology_RuleAreaContainOnePointContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaAreaBoundaryCoveredByLineContextMenu
      {
        get { return "esri_editing_topology_RuleAreaAreaBoundaryCoveredByLineContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaBoundaryCoveredByAreaBoundaryContextMenu
      {
        get { return "esri_editing_topology_RuleAreaBoundaryCoveredByAreaBoundaryContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleAreaContainPointContextMenu
      {
        get { return "esri_editing_topology_RuleAreaContainPointContextMenu"; }
      }
      
      /// <summary>
      /// Eighteen Line rules run from here to the intersect-or-interior-touch-line member. Several
      /// pair a plain name with a longer one, such as NoOverlap and NoOverlapLine, or NoIntersect
      /// and NoIntersectLine.
      /// </summary>
      public static string esri_editing_topology_RuleLineCoveredByAreaBoundaryOfContextMenu
      {
        get { return "esri_editing_topology_RuleLineCoveredByAreaBoundaryOfContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineInsideAreaContextMenu
      {
        get { return "esri_editing_topology_RuleLineInsideAreaContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoOverlapContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoOverlapContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoIntersectionContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectionContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoDanglesContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoDanglesContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoPseudosContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoPseudosContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineCoveredByLineClassContextMenu
      {
        get { return "esri_editing_topology_RuleLineCoveredByLineClassContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoOverlapLineContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoOverlapLineContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoSelfOverlapContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoSelfOverlapContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoSelfIntersectContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoSelfIntersectContextMenu"; }
      }
      
      /// <summary>
      /// The point-error value is not an extension of the plain self-intersect value. The full
      /// strings split right after NoSelfIntersect, where one continues with ContextMenu and the
      /// other with _PointError, so neither contains the other.
      /// </summary>
      public static string esri_editing_topology_RuleLineNoSelfIntersect_PointErrorContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoSelfIntersect_PointErrorContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoIntersectOrInteriorTouchContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectOrInteriorTouchContextMenu"; }
      }
      
      /// <summary>
      /// This value and the line-error value on the next property, together with the self-intersect
      /// point-error value, are the only three topology values with an underscore inside the rule
      /// part.
      /// </summary>
      public static string esri_editing_topology_RuleLineNoIntersectOrInteriorTouch_PointErrorContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectOrInteriorTouch_PointErrorContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoIntersectOrInteriorTouch_LineErrorContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectOrInteriorTouch_LineErrorContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineEndpointCoveredByPointContextMenu
      {
        get { return "esri_editing_topology_RuleLineEndpointCoveredByPointContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoMultipartContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoMultipartContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoIntersectLineContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectLineContextMenu"; }
      }
      
      public static string esri_editing_topology_RuleLineNoIntersectOrInteriorTouchLineContextMenu
      {
        get { return "esri_editing_topology_RuleLineNoIntersectOrInteriorTouchLineContextMenu"; }
      }
      
      /// <summary>
      /// Six Point rules follow. CoveredByAreaBoundary, CoveredByLine and CoveredByEndPoint share
      /// RulePointCoveredBy and differ only in what comes after it.
      /// </summary>
      public static string esri_editing_topology_RulePointCoveredByAreaBoundaryContextMenu
      {
        get { return "esri_editing_topology_RulePointCoveredByAreaBoundaryContextMenu"; }
      }
      
      public static string esri_editing_topology_RulePointProperlyInsideAreaContextMenu
      {
        get { return "esri_editing_topology_RulePointProperlyInsideAreaContextMenu"; }
      }
      
      public static string esri_editing_topology_RulePointCoveredByLineContextMenu
      {
        get { return "esri_editing_topology_RulePointCoveredByLineContextMenu"; }
      }
      
      public static string esri_editing_topology_RulePointCoveredByEndPointContextMenu
      {
        get { return "esri_editing_topology_RulePointCoveredByEndPointContextMenu"; }
      }
      
      public static string esri_editing_topology_RulePointDisjointContextMenu
      {
        get { return "esri_editing_topology_RulePointDisjointContextMenu"; }
      }
      
      public static string esri_editing_topology_RulePointCoincidePointContextMenu
      {
        get { return "esri_editing_topology_RulePointCoincidePointContextMenu"; }
      }
      
      /// <summary>
      /// This value closes the esri_editing_ run. It lacks the Rule segment carried by every
      /// topology value above it, so StartsWith("esri_editing_topology_Rule") leaves it out, while
      /// StartsWith("esri_editing_topology_") keeps it.
      /// </summary>
      public static string esri_editing_topology_FixToolContextMenu
      {
        get { return "esri_editing_topology_FixToolContextMenu"; }
      }
      
      /// <summary>
      /// These three values end in Palette rather than Menu. The esri_modelbuilder_ entries resume
      /// after the geoprocessing block, with one geoprocessing value mixed in near the group
      /// members. Declaration order has no effect on any value.
      /// </summary>
      public static string esri_modelbuilder_utilitiesPalette
      {
        get { return "esri_modelbuilder_utilitiesPalette"; }
      }
      
      public static string esri_modelbuilder_iteratorPalette
      {
        get { return "esri_modelbuilder_iteratorPalette"; }
      }
      
      public static string esri_modelbuilder_conditionalPalette
      {
        get { return "esri_modelbuilder_conditionalPalette"; }
      }
      
      public static string esri_geoprocessing_insertMenu
      {
        get { return "esri_geoprocessing_insertMenu"; }
      }
      
      /// <summary>
      /// ToolboxProjectItemMenu and ToolboxMenu share esri_geoprocessing_Toolbox, as do the
      /// Toolbox_AddMenu and Toolbox_SaveAsMenu values below, which put an underscore after
      /// Toolbox. The Python project value has no Item segment, unlike this one.
      /// </summary>
      public static string esri_geoprocessing_ToolboxProjectItemMenu
      {
        get { return "esri_geoprocessing_ToolboxProjectItemMenu"; }
      }
      
      public static string esri_geoprocessing_ToolboxMenu
      {
        get { return "esri_geoprocessing_ToolboxMenu"; }
      }
      
      public static string esri_geoprocessing_PythonToolboxProjectMenu
      {
        get { return "esri_geoprocessing_PythonToolboxProjectMenu"; }
      }
      
      public static string esri_geoprocessing_PythonToolboxMenu
      {
        get { return "esri_geoprocessing_PythonToolboxMenu"; }
      }
      
      public static string esri_geoprocessing_ServerToolboxMenu
      {
        get { return "esri_geoprocessing_ServerToolboxMenu"; }
      }
      
      public static string esri_geoprocessing_ToolsetMenu
      {
        get { return "esri_geoprocessing_ToolsetMenu"; }
      }
      
      public static string esri_geoprocessing_Toolbox_AddMenu
      {
        get { return "esri_geoprocessing_Toolbox_AddMenu"; }
      }
      
      public static string esri_geoprocessing_Toolbox_SaveAsMenu
      {
        get { return "esri_geoprocessing_Toolbox_SaveAsMenu"; }
      }
      
      /// <summary>
      /// Both history values start with a lower-case h, so a case-sensitive lookup of
      /// esri_geoprocessing_HistoryItemMenu finds no match here.
      /// </summary>
      public static string esri_geoprocessing_historyItemMenu
      {
        get { return "esri_geoprocessing_historyItemMenu"; }
      }
      
      public static string esri_geoprocessing_historyContainerMenu
      {
        get { return "esri_geoprocessing_historyContainerMenu"; }
      }
      
      /// <summary>
      /// SystemToolMenu and SystemScriptToolMenu end in ToolMenu, as do the tool, custom-tool and
      /// Python-tool values below. ToolModelMenu does not, because Model follows Tool. ToolsetMenu
      /// does not either.
      /// </summary>
      public static string esri_geoprocessing_SystemToolMenu
      {
        get { return "esri_geoprocessing_SystemToolMenu"; }
      }
      
      public static string esri_geoprocessing_SystemScriptToolMenu
      {
        get { return "esri_geoprocessing_SystemScriptToolMenu"; }
      }
      
      public static string esri_geoprocessing_mainProgressMenu
      {
        get { return "esri_geoprocessing_mainProgressMenu"; }
      }
      
      public static string esri_geoprocessing_ToolMenu
      {
        get { return "esri_geoprocessing_ToolMenu"; }
      }
      
      public static string esri_geoprocessing_CustomToolMenu
      {
        get { return "esri_geoprocessing_CustomToolMenu"; }
      }
      
      public static string esri_geoprocessing_ToolModelMenu
      {
        get { return "esri_geoprocessing_ToolModelMenu"; }
      }
      
      public static string esri_geoprocessing_PythonToolMenu
      {
        get { return "esri_geoprocessing_PythonToolMenu"; }
      }
      
      /// <summary>
      /// The search, favorites, gallery, Cad gallery and recent values all end in ItemMenu.
      /// GalleryItemMenu is a suffix of CadGalleryItemMenu, so EndsWith("GalleryItemMenu") matches
      /// both.
      /// </summary>
      public static string esri_geoprocessing_SearchItemMenu
      {
        get { return "esri_geoprocessing_SearchItemMenu"; }
      }
      
      public static string esri_geoprocessing_FavoritesItemMenu
      {
        get { return "esri_geoprocessing_FavoritesItemMenu"; }
      }
      
      public static string esri_geoprocessing_GalleryItemMenu
      {
        get { return "esri_geoprocessing_GalleryItemMenu"; }
      }
      
      public static string esri_geoprocessing_CadGalleryItemMenu
      {
        get { return "esri_geoprocessing_CadGalleryItemMenu"; }
      }
      
      public static string esri_geoprocessing_RecentItemMenu
      {
        get { return "esri_geoprocessing_RecentItemMenu"; }
      }
      
      public static string esri_geoprocessing_ToolDialogTitleMenu
      {
        get { return "esri_geoprocessing_ToolDialogTitleMenu"; }
      }
      
      /// <summary>
      /// These repeat the joins and relates endings of the esri_editing_ table values, but under
      /// esri_geoprocessing_. The JoinsRelatesMenu value that follows starts with an upper-case J.
      /// </summary>
      public static string esri_geoprocessing_tableJoinsMenu
      {
        get { return "esri_geoprocessing_tableJoinsMenu"; }
      }
      
      public static string esri_geoprocessing_tableRelatesMenu
      {
        get { return "esri_geoprocessing_tableRelatesMenu"; }
      }
      
      public static string esri_geoprocessing_JoinsRelatesMenu
      {
        get { return "esri_geoprocessing_JoinsRelatesMenu"; }
      }
      
      /// <summary>
      /// Each of the six plain menu values from here through editToolMenu has a counterpart below
      /// that appends SelectedItem, in the same order. The plain value is always the exact prefix
      /// of its counterpart. For example, esri_modelbuilder_variableMenu is the first 30 characters
      /// of esri_modelbuilder_variableMenuSelectedItem.
      /// </summary>
      public static string esri_modelbuilder_parameterAddToDisplayVariableMenu
      {
        get { return "esri_modelbuilder_parameterAddToDisplayVariableMenu"; }
      }
      
      /// <summary>
      /// The parameter variants capitalise the word that follows parameter. So a case-sensitive
      /// EndsWith("addToDisplayVariableMenu") matches only this value, and EndsWith("VariableMenu")
      /// matches the two parameter values, this one and toolCreateVariableMenu, but not
      /// variableMenu.
      /// </summary>
      public static string esri_modelbuilder_addToDisplayVariableMenu
      {
        get { return "esri_modelbuilder_addToDisplayVariableMenu"; }
      }
      
      public static string esri_modelbuilder_parameterVariableMenu
      {
        get { return "esri_modelbuilder_parameterVariableMenu"; }
      }
      
      public static string esri_modelbuilder_variableMenu
      {
        get { return "esri_modelbuilder_variableMenu"; }
      }
      
      public static string esri_modelbuilder_toolMenu
      {
        get { return "esri_modelbuilder_toolMenu"; }
      }
      
      public static string esri_modelbuilder_editToolMenu
      {
        get { return "esri_modelbuilder_editToolMenu"; }
      }
      
      public static string esri_modelbuilder_parameterAddToDisplayVariableMenuSelectedItem
      {
        get { return "esri_modelbuilder_parameterAddToDisplayVariableMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_addToDisplayVariableMenuSelectedItem
      {
        get { return "esri_modelbuilder_addToDisplayVariableMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_parameterVariableMenuSelectedItem
      {
        get { return "esri_modelbuilder_parameterVariableMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_variableMenuSelectedItem
      {
        get { return "esri_modelbuilder_variableMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_toolMenuSelectedItem
      {
        get { return "esri_modelbuilder_toolMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_editToolMenuSelectedItem
      {
        get { return "esri_modelbuilder_editToolMenuSelectedItem"; }
      }
      
      public static string esri_modelbuilder_toolCreateVariableMenu
      {
        get { return "esri_modelbuilder_toolCreateVariableMenu"; }
      }
      
      public static string esri_modelbuilder_modelMenu
      {
        get { return "esri_modelbuilder_modelMenu"; }
      }
      
      /// <summary>
      /// modelMenu2 differs from modelMenu only by the trailing digit. The plain value is its
      /// prefix, and the two sort next to each other under ordinal ordering.
      /// </summary>
      public static string esri_modelbuilder_modelMenu2
      {
        get { return "esri_modelbuilder_modelMenu2"; }
      }
      
      /// <summary>
      /// inputConnectionMenu and outputConnectionMenu differ only in their first word. Both use an
      /// upper-case C in Connection, so a case-sensitive Contains("connect") matches only the
      /// connectMenu value below.
      /// </summary>
      public static string esri_modelbuilder_inputConnectionMenu
      {
        get { return "esri_modelbuilder_inputConnectionMenu"; }
      }
      
      public static string esri_modelbuilder_outputConnectionMenu
      {
        get { return "esri_modelbuilder_outputConnectionMenu"; }
      }
      
      public static string esri_modelbuilder_connectMenu
      {
        get { return "esri_modelbuilder_connectMenu"; }
      }
      
      /// <summary>
      /// A geoprocessing value declared among the modelbuilder members. Its position does not
      /// affect what any getter returns.
      /// </summary>
      public static string esri_geoprocessing_packageMenu
      {
        get { return "esri_geoprocessing_packageMenu"; }
      }
      
      public static string esri_modelbuilder_groupContextMenu
      {
        get { return "esri_modelbuilder_groupContextMenu"; }
      }
      
      /// <summary>
      /// esri_modelbuilder_groupContextMenu is the exact prefix of this Folded value, so prefix
      /// matching cannot separate them.
      /// </summary>
      public static string esri_modelbuilder_groupContextMenuFolded
      {
        get { return "esri_modelbuilder_groupContextMenuFolded"; }
      }
      
      public static string esri_modelbuilder_searchFilterContextMenu
      {
        get { return "esri_modelbuilder_searchFilterContextMenu"; }
      }
      
      /// <summary>
      /// A mapping value declared before the layouts block. It shares esri_mapping_toc with the
      /// closing tocContextMenu value, and the two split at Layout versus Context.
      /// </summary>
      public static string esri_mapping_tocLayoutFilterMenu
      {
        get { return "esri_mapping_tocLayoutFilterMenu"; }
      }
      
      /// <summary>
      /// These two layouts values end in Container and Item, not Menu. The reports values below end
      /// in ContainerMenu and ItemMenu.
      /// </summary>
      public static string esri_layouts_projectContainer
      {
        get { return "esri_layouts_projectContainer"; }
      }
      
      public static string esri_layouts_projectItem
      {
        get { return "esri_layouts_projectItem"; }
      }
      
      public static string esri_layouts_layoutContextMenu
      {
        get { return "esri_layouts_layoutContextMenu"; }
      }
      
      public static string esri_layouts_mapSeriesContextMenu
      {
        get { return "esri_layouts_mapSeriesContextMenu"; }
      }
      
      public static string esri_layouts_categoryContextMenu
      {
        get { return "esri_layouts_categoryContextMenu"; }
      }
      
      public static string esri_layouts_mapSeriesPageContextMenu
      {
        get { return "esri_layouts_mapSeriesPageContextMenu"; }
      }
      
      public static string esri_layouts_rulerContextMenu
      {
        get { return "esri_layouts_rulerContextMenu"; }
      }
      
      public static string esri_layouts_guideContextMenu
      {
        get { return "esri_layouts_guideContextMenu"; }
      }
      
      public static string esri_layouts_elementBasicSubMenu
      {
        get { return "esri_layouts_elementBasicSubMenu"; }
      }
      
      /// <summary>
      /// elementBasicSubMenu and this value share esri_layouts_element. groupElementContextMenu
      /// ends in ElementContextMenu with an upper-case E, so a case-sensitive
      /// EndsWith("elementContextMenu") matches only this value.
      /// </summary>
      public static string esri_layouts_elementContextMenu
      {
        get { return "esri_layouts_elementContextMenu"; }
      }
      
      public static string esri_layouts_groupElementContextMenu
      {
        get { return "esri_layouts_groupElementContextMenu"; }
      }
      
      public static string esri_layouts_chartContextMenu
      {
        get { return "esri_layouts_chartContextMenu"; }
      }
      
      /// <summary>
      /// The legend-item and legend values share esri_layouts_legend and split at Item versus
      /// ContextMenu. In the same way, the tableFrame and tableFrameField values split right after
      /// tableFrame.
      /// </summary>
      public static string esri_layouts_legendItemContextMenu
      {
        get { return "esri_layouts_legendItemContextMenu"; }
      }
      
      public static string esri_layouts_tableFrameContextMenu
      {
        get { return "esri_layouts_tableFrameContextMenu"; }
      }
      
      public static string esri_layouts_tableFrameFieldContextMenu
      {
        get { return "esri_layouts_tableFrameFieldContextMenu"; }
      }
      
      public static string esri_layouts_legendContextMenu
      {
        get { return "esri_layouts_legendContextMenu"; }
      }
      
      public static string esri_layouts_mapFrameContextMenu
      {
        get { return "esri_layouts_mapFrameContextMenu"; }
      }
      
      public static string esri_layouts_extentIndicatorContextMenu
      {
        get { return "esri_layouts_extentIndicatorContextMenu"; }
      }
      
      public static string esri_layouts_gridContextMenu
      {
        get { return "esri_layouts_gridContextMenu"; }
      }
      
      public static string esri_layouts_textContextMenu
      {
        get { return "esri_layouts_textContextMenu"; }
      }
      
      public static string esri_layouts_alignMenu
      {
        get { return "esri_layouts_alignMenu"; }
      }
      
      /// <summary>
      /// The four esri_reports_ values start here. The project container and item values differ
      /// only at Container versus Item.
      /// </summary>
      public static string esri_reports_projectContainerMenu
      {
        get { return "esri_reports_projectContainerMenu"; }
      }
      
      public static string esri_reports_projectItemMenu
      {
        get { return "esri_reports_projectItemMenu"; }
      }
      
      public static string esri_reports_statisticsMenu
      {
        get { return "esri_reports_statisticsMenu"; }
      }
      
      public static string esri_reports_groupingMenu
      {
        get { return "esri_reports_groupingMenu"; }
      }
      
      /// <summary>
      /// A case-sensitive Contains("Style") matches eight values from here on. It misses
      /// styleContainerContextMenu, which uses a lower-case s, and the two Stylx values, whose
      /// fifth letter is x.
      /// </summary>
      public static string esri_mapping_addStyleMenu
      {
        get { return "esri_mapping_addStyleMenu"; }
      }
      
      public static string esri_mapping_newStyleMenu
      {
        get { return "esri_mapping_newStyleMenu"; }
      }
      
      public static string esri_mapping_styleContainerContextMenu
      {
        get { return "esri_mapping_styleContainerContextMenu"; }
      }
      
      public static string esri_mapping_importStyleMenu
      {
        get { return "esri_mapping_importStyleMenu"; }
      }
      
      public static string esri_mapping_StyleContextMenu
      {
        get { return "esri_mapping_StyleContextMenu"; }
      }
      
      public static string esri_mapping_StyleItemContextMenu
      {
        get { return "esri_mapping_StyleItemContextMenu"; }
      }
      
      public static string esri_mapping_StyleItemProjectItemContextMenu
      {
        get { return "esri_mapping_StyleItemProjectItemContextMenu"; }
      }
      
      public static string esri_mapping_StyleContentContextMenu
      {
        get { return "esri_mapping_StyleContentContextMenu"; }
      }
      
      /// <summary>
      /// FileStyleContextMenu and FileStylxContextMenu differ in a single character, e versus x.
      /// Both spellings are distinct values that callers must reproduce exactly.
      /// </summary>
      public static string esri_mapping_FileStyleContextMenu
      {
        get { return "esri_mapping_FileStyleContextMenu"; }
      }
      
      public static string esri_mapping_FileStylxContextMenu
      {
        get { return "esri_mapping_FileStylxContextMenu"; }
      }
      
      public static string esri_mapping_PortalStylxContextMenu
      {
        get { return "esri_mapping_PortalStylxContextMenu"; }
      }
      
      public static string esri_mapping_mapContainerContextMenu
      {
        get { return "esri_mapping_mapContainerContextMenu"; }
      }
      
      public static string esri_mapping_addDataMenu
      {
        get { return "esri_mapping_addDataMenu"; }
      }
      
      public static string esri_mapping_syncViewExtentMenu
      {
        get { return "esri_mapping_syncViewExtentMenu"; }
      }
      
      /// <summary>
      /// map3DContextMenu and map2DContextMenu differ only in the digit. stereoMapContextMenu uses
      /// an upper-case M, so Contains("map") skips it while matching the other two and the
      /// container value.
      /// </summary>
      public static string esri_mapping_map3DContextMenu
      {
        get { return "esri_mapping_map3DContextMenu"; }
      }
      
      public static string esri_mapping_map2DContextMenu
      {
        get { return "esri_mapping_map2DContextMenu"; }
      }
      
      public static string esri_mapping_stereoMapContextMenu
      {
        get { return "esri_mapping_stereoMapContextMenu"; }
      }
      
      public static string esri_mapping_basemapContextMenu
      {
        get { return "esri_mapping_basemapContextMenu"; }
      }
      
      public static string esri_mapping_networkDiagramContextMenu
      {
        get { return "esri_mapping_networkDiagramContextMenu"; }
      }
      
      public static string esri_mapping_containmentMapContextMenu
      {
        get { return "esri_mapping_containmentMapContextMenu"; }
      }
      
      /// <summary>
      /// labelingOptionsMenu is not a prefix of labelingOptionsSubMenu. They share
      /// esri_mapping_labelingOptions and split at Menu versus SubMenu.
      /// </summary>
      public static string esri_mapping_labelingOptionsMenu
      {
        get { return "esri_mapping_labelingOptionsMenu"; }
      }
      
      public static string esri_mapping_labelingOptionsSubMenu
      {
        get { return "esri_mapping_labelingOptionsSubMenu"; }
      }
      
      /// <summary>
      /// The last value. It ends the esri_mapping_toc pair begun with the layout-filter value
      /// declared before the layouts block.
      /// </summary>
      public static string esri_mapping_tocContextMenu
      {
        get { return "esri_mapping_tocContextMenu"; }
      }
    }
  }
}
