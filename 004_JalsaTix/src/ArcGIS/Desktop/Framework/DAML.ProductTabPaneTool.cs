namespace ArcGIS.Desktop.Framework
{
  /// <summary>
  /// This class contains a listing of constants for all controls and categories
  /// that are defined by the Desktop framework.
  /// </summary>
  public static partial class DAML
  {
    /// <summary>
    /// Known ArcGIS categories
    /// </summary>
    public static partial class Category
	{
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_gpGuidToControl
	  {
        // Each getter returns a literal equal to its own property name. A rename must change both
        // together, or lookups by this name stop finding the host's control.
        get
		{
          // The literal is interned, so every call returns the same string instance and allocates
          // nothing.
          return "esri_gpGuidToControl";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_gpToolConsumeCredit
	  {
        get
		{
          return "esri_gpToolConsumeCredit";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string gpDataTypeFilters
	  {
        get
		{
          return "gpDataTypeFilters";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_gpDefaultProjectTools
	  {
        get
		{
          return "esri_gpDefaultProjectTools";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_gpDefaultGalleryTools
	  {
        get
		{
          return "esri_gpDefaultGalleryTools";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_gpDefaultCadGalleryTools
	  {
        get
		{
          return "esri_gpDefaultCadGalleryTools";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_layouts_tocViews
	  {
        get
		{
          return "esri_layouts_tocViews";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_reports_tocViews
      {
        // These are static properties, not const fields, so they cannot be used as case labels or
        // attribute arguments. Callers that need a compile-time constant have to write the literal
        // themselves.
        get
		{
          return "esri_reports_tocViews";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_mapping_layerFactories
      {
        get
		{
          return "esri_mapping_layerFactories";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_mapping_tocViews
      {
        get
		{
          return "esri_mapping_tocViews";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_mapping_mapViews
      {
        get
		{
          return "esri_mapping_mapViews";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_mapping_fieldValueEditTemplate
      {
        get
		{
          return "esri_mapping_fieldValueEditTemplate";
        }
      }
      /// <summary>   
      /// Category identifier
      /// </summary>
      public static string esri_mapping_styleFileManager
      {
        get
		{
          return "esri_mapping_styleFileManager";
        }
      }
      /// <summary>
      /// Category identifier
      /// </summary>
      public static string esri_tasks_recordingCommandSkipList
      {
        // Category names are matched as exact strings. The casing and underscores must stay as
        // they are, even where the style differs from the neighbouring entries.
        get
        {
          return "esri_tasks_recordingCommandSkipList";
        }
      }
      /// <summary>
      /// Category identifier
      /// </summary>
      public static string esri_tasks_paneCleanupList
      {
        get
        {
          return "esri_tasks_paneCleanupList";
        }
      }
      /// <summary>
      /// Category identifier
      /// </summary>
      public static string esri_workflow_userConfigurationViews
      {
        get
        {
          return "esri_workflow_userConfigurationViews";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS products
    /// </summary>
    public static class Product
    {
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_streetmapPremiumnNorthAmerica
      {
        // The spelling "Premiumn" is repeated in all five regional product identifiers. A lookup
        // by name only succeeds with the exact text, so it must not be corrected in one place
        // alone.
        get
        {
          // The value and the property name must stay identical, including the doubled "n".
          return "esri_product_streetmapPremiumnNorthAmerica";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_streetmapPremiumnEurope
      {
        get
        {
          return "esri_product_streetmapPremiumnEurope";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_streetmapPremiumnLatinAmerica
      {
        get
        {
          return "esri_product_streetmapPremiumnLatinAmerica";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_streetmapPremiumnAsiaPacific
      {
        get
        {
          return "esri_product_streetmapPremiumnAsiaPacific";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_streetmapPremiumnMiddleEastAfrica
      {
        get
        {
          return "esri_product_streetmapPremiumnMiddleEastAfrica";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_publisher
      {
        get
        {
          return "esri_product_publisher";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_aviationAirports
      {
        get
        {
          return "esri_product_aviationAirports";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_maritimeCharting
      {
        get
        {
          return "esri_product_maritimeCharting";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_productionMapping
      {
        get
        {
          return "esri_product_productionMapping";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_businessanalyst
      {
        get
        {
          return "esri_product_businessanalyst";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_imageanalyst
      {
        get
        {
          return "esri_product_imageanalyst";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_datareviewer
      {
        get
        {
          return "esri_product_datareviewer";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_spatialanalyst
      {
        get
        {
          return "esri_product_spatialanalyst";
        }
      }
      /// <summary>   
      /// Product identifier
      /// </summary>
      public static string esri_product_datainterop
      {
        get
        {
          return "esri_product_datainterop";
        }
      }
      /// <summary>
      /// Product identifier
      /// </summary>
      public static string esri_product_workflow
      {
        get
        {
          return "esri_product_workflow";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS tabs
    /// </summary>
    public static class Tab
    {
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_newProjectBackStageTab
      {
        // Tab identifiers are passed to the host as plain strings, with no check that the host
        // actually defines them. A mistyped value fails at lookup time, not at compile time.
        get
        {
            // The casing differs within the class ("BackStageTab" here, "PortalTab" and "aboutTab"
            // nearby). Each value must keep its own casing.
            return "esri_core_newProjectBackStageTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_openProjectBackStageTab
      {
        get
        {
            return "esri_core_openProjectBackStageTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_PortalTab
      {
        get
        {
            return "esri_core_PortalTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_LicensingTab
      {
        get
        {
            return "esri_core_LicensingTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_CondaTab
      {
        get
        {
            return "esri_core_CondaTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_AddInsTab
      {
        get
        {
            return "esri_core_AddInsTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_aboutTab
      {
        get
        {
            return "esri_core_aboutTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_homeTab
      {
        get
        {
            return "esri_core_homeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_insertTab
      {
        get
        {
            return "esri_core_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_analysisTab
      {
        get
        {
            return "esri_core_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_viewTab
      {
        get
        {
            return "esri_core_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_core_previewTab
      {
        get
        {
            return "esri_core_previewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_dataReviewer_viewTab
      {
        get
        {
            return "esri_dataReviewer_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_dataReviewer_analysisTab
      {
        get
        {
            return "esri_dataReviewer_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_dataReviewer_insertTab
      {
        get
        {
            return "esri_dataReviewer_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_dataReviewer_validationTab
      {
        get
        {
            return "esri_dataReviewer_validationTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_dataReviewer_ManageQualityTab
      {
        get
        {
            return "esri_dataReviewer_ManageQualityTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_editing_EditingTab
      {
        get
        {
            return "esri_editing_EditingTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_editing_parcelTab
      {
        get
        {
            return "esri_editing_parcelTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_geoprocessing_MBHomeTab
      {
        // The "MB" infix appears in four tab names and in one pane name below. It is part of the
        // identifier and is kept verbatim.
        get
        {
            return "esri_geoprocessing_MBHomeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_geoprocessing_MBInsertTab
      {
        get
        {
            return "esri_geoprocessing_MBInsertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_geoprocessing_MBAnalysisTab
      {
        get
        {
            return "esri_geoprocessing_MBAnalysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_geoprocessing_MBViewTab
      {
        get
        {
            return "esri_geoprocessing_MBViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_homeTab
      {
        get
        {
            return "esri_layouts_homeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_insertTab
      {
        get
        {
            return "esri_layouts_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_analysisTab
      {
        get
        {
            return "esri_layouts_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_viewTab
      {
        get
        {
            return "esri_layouts_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_ActivateMapTab
      {
        get
        {
            return "esri_layouts_ActivateMapTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_FormatTab
      {
        get
        {
            return "esri_layouts_FormatTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_multiMapSurroundDesignTab
      {
        get
        {
            return "esri_layouts_multiMapSurroundDesignTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_northArrowDesignTab
      {
        get
        {
            return "esri_layouts_northArrowDesignTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_layouts_scaleBarDesignTab
      {
        get
        {
            return "esri_layouts_scaleBarDesignTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_reports_homeTab
      {
        get
        {
            return "esri_reports_homeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_reports_insertTab
      {
        get
        {
            return "esri_reports_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_reports_analysisTab
      {
        get
        {
            return "esri_reports_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_reports_viewTab
      {
        get
        {
            return "esri_reports_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_tableTab
      {
        get
        {
            return "esri_mapping_tableTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_homeDesignViewTab
      {
        get
        {
            return "esri_mapping_homeDesignViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_homeSubtypesViewTab
      {
        get
        {
            return "esri_mapping_homeSubtypesViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_homeDomainsViewTab
      {
        get
        {
            return "esri_mapping_homeDomainsViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_homeVersionManagerViewTab
      {
        get
        {
            return "esri_mapping_homeVersionManagerViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_homeTab
      {
        get
        {
            return "esri_mapping_homeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_insertTab
      {
        get
        {
            return "esri_mapping_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_analysisTab
      {
        get
        {
            return "esri_mapping_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_viewTab
      {
        get
        {
            return "esri_mapping_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_animationTab
      {
        get
        {
            return "esri_mapping_animationTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_rangeTab
      {
        get
        {
            return "esri_mapping_rangeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_timeTab
      {
        get
        {
            return "esri_mapping_timeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_subtypeGroupLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_subtypeGroupLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_subtypeGroupLayerDataTab
      {
        get
        {
            return "esri_mapping_subtypeGroupLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_streamLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_streamLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_streamLayerLabelingTab
      {
        get
        {
            return "esri_mapping_streamLayerLabelingTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_streamLayerDataTab
      {
        get
        {
            return "esri_mapping_streamLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_featureLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_featureLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_labelingTab
      {
        get
        {
            return "esri_mapping_labelingTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_featureLayerDataTab
      {
        get
        {
            return "esri_mapping_featureLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_featureLayerCadTab
      {
        get
        {
            return "esri_mapping_featureLayerCadTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_dataLayerDataTab
      {
        get
        {
            return "esri_mapping_dataLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_annotationLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_annotationLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_annotationLayerDataTab
      {
        get
        {
            return "esri_mapping_annotationLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_dimensionLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_dimensionLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_dimensionLayerDataTab
      {
        get
        {
            return "esri_mapping_dimensionLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_rasterLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_rasterLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_rasterLayerDataTab
      {
        get
        {
            return "esri_mapping_rasterLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_mosaicLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_mosaicLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_mosaicLayerDataTab
      {
        get
        {
            return "esri_mapping_mosaicLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_mosaicImageSubLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_mosaicImageSubLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_mosaicImageSubLayerDataTab
      {
        get
        {
            return "esri_mapping_mosaicImageSubLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_imageServiceLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_imageServiceLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_imageserviceLayerDataTab
      {
        // "imageservice" is lowercase here, but the appearance tab above and the tab group below
        // use "imageService". Each value must be preserved exactly as written, because a name that
        // differs only in case is a different name.
        get
        {
            return "esri_mapping_imageserviceLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_mixedLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_mixedLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_wmsSubLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_wmsSubLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_datasourceVersionTab
      {
        get
        {
            return "esri_mapping_datasourceVersionTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_kmlLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_kmlLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_kmlLayerLabelingTab
      {
        get
        {
            return "esri_mapping_kmlLayerLabelingTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_vectorTileLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_vectorTileLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_sceneLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_sceneLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_sceneLayerDataTab
      {
        get
        {
            return "esri_mapping_sceneLayerDataTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_mapping_integratedMeshLayerAppearanceTab
      {
        get
        {
            return "esri_mapping_integratedMeshLayerAppearanceTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_viewTab
      {
        // The workflow entries are indented differently from the rest, but they follow the same
        // rule: the returned text equals the property name.
        get
        {
          return "esri_workflow_viewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_analysisTab
      {
        get
        {
          return "esri_workflow_analysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_insertTab
      {
        get
        {
          return "esri_workflow_insertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_homeTab
      {
        get
        {
          return "esri_workflow_homeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_jobViewTab
      {
        get
        {
          return "esri_workflow_jobViewTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_jobAnalysisTab
      {
        get
        {
          return "esri_workflow_jobAnalysisTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_jobInsertTab
      {
        get
        {
          return "esri_workflow_jobInsertTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_jobHomeTab
      {
        get
        {
          return "esri_workflow_jobHomeTab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_defineAOITab
      {
        get
        {
          return "esri_workflow_defineAOITab";
        }
      }
      /// <summary>
      /// Tab identifier
      /// </summary>
      public static string esri_workflow_mapPaneTab
      {
        get
        {
          return "esri_workflow_mapPaneTab";
        }
      }
    }
    
    /// <summary>
    /// Known ArcGIS label controls
    /// </summary>
    public static class Labelcontrol
    {
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_emptyLabel1
      {
        // The label names contain "empty" and a numeric suffix. They are still distinct
        // identifiers, and each one must remain unique within the host.
        get
        {
            return "esri_emptyLabel1";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_emptyLabel2
      {
        get
        {
            return "esri_emptyLabel2";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_labelClassNameLabel
      {
        get
        {
            return "esri_mapping_labelClassNameLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_labelClassFieldLabel
      {
        get
        {
            return "esri_mapping_labelClassFieldLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_rangeNameLabel
      {
        get
        {
            return "esri_mapping_rangeNameLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_rangeAliasLayerSourceLabel
      {
        get
        {
            return "esri_mapping_rangeAliasLayerSourceLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_layerSymbolSizeLabel
      {
        get
        {
            return "esri_mapping_layerSymbolSizeLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_emptyLabel
      {
        // "esri_mapping_emptyLabel" has no "1" suffix, whereas "esri_emptyLabel1" above does. The
        // two series are separate, and neither one implies the other.
        get
        {
            return "esri_mapping_emptyLabel";
        }
      }
      /// <summary>
      /// Label identifier
      /// </summary>
      public static string esri_mapping_emptyLabel2
      {
        get
        {
            return "esri_mapping_emptyLabel2";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS panes.
    /// </summary>
    public static class Pane
    {
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_core_startPage
      {
        // Pane identifiers share the same naming pattern as tabs. Since both are plain strings,
        // using a pane name where a tab name is expected compiles without error.
        get
        {
            return "esri_core_startPage";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_core_resourcesPane
      {
        get
        {
            return "esri_core_resourcesPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_dataReviewer_reviewerRulesPane
      {
        get
        {
            return "esri_dataReviewer_reviewerRulesPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_geoprocessing_modelBuilderPane
      {
        get
        {
            return "esri_geoprocessing_modelBuilderPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_geoprocessing_MBReportPane
      {
        get
        {
            return "esri_geoprocessing_MBReportPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_layouts_layoutPane
      {
        get
        {
            return "esri_layouts_layoutPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_reports_reportPane
      {
        get
        {
            return "esri_reports_reportPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_mapping_fieldsPane
      {
        get
        {
            return "esri_mapping_fieldsPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_mapping_domainsPane
      {
        get
        {
            return "esri_mapping_domainsPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_mapping_versionsPane
      {
        get
        {
            return "esri_mapping_versionsPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_mapping_subtypesPane
      {
        get
        {
            return "esri_mapping_subtypesPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_workflow_workflowPane
      {
        get
        {
                // The extra indentation has no effect; the value is the same as the property name.
                return "esri_workflow_workflowPane";
        }
      }
      /// <summary>
      /// Pane identifier
      /// </summary>
      public static string esri_workflow_jobView
      {
        get
        {
                return "esri_workflow_jobView";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS split buttons
    /// </summary>
    public static class Splitbutton
    {
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_core_undoSplitButton
      {
        // Split button identifiers are grouped separately from tabs and panes. The enclosing class
        // is only an organisational grouping; the string alone carries the identity.
        get
        {
            return "esri_core_undoSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_core_redoSplitButton
      {
        get
        {
            return "esri_core_redoSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_core_editPasteSplitButton
      {
        get
        {
            return "esri_core_editPasteSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_editing_parcelValidateSplitButton
      {
        get
        {
            return "esri_editing_parcelValidateSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_layouts_newMapFrameSplitButton
      {
        get
        {
            return "esri_layouts_newMapFrameSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_layouts_newNorthArrowSplitButton
      {
        get
        {
            return "esri_layouts_newNorthArrowSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_layouts_newScaleBarSplitButton
      {
        get
        {
            return "esri_layouts_newScaleBarSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_layouts_mapSeriesSplitButton
      {
        get
        {
            return "esri_layouts_mapSeriesSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_exploreSplitButton
      {
        get
        {
            return "esri_mapping_exploreSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_layerSymbologySplitButton
      {
        get
        {
            return "esri_mapping_layerSymbologySplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_layerSymbologyWMSSubLayerSplitButton
      {
        get
        {
            return "esri_mapping_layerSymbologyWMSSubLayerSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_addDataSplitButton
      {
        get
        {
            return "esri_mapping_addDataSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_rasterLayerSymbologySplitButton
      {
        get
        {
            return "esri_mapping_rasterLayerSymbologySplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_infographicSplitButton
      {
        get
        {
            return "esri_mapping_infographicSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_animationAppendTransitionSplitButton
      {
        get
        {
            return "esri_mapping_animationAppendTransitionSplitButton";
        }
      }
      /// <summary>
      /// Split button identifier
      /// </summary>
      public static string esri_mapping_interactiveAnalysisSplitButton
      {
        get
        {
            return "esri_mapping_interactiveAnalysisSplitButton";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS tab groups
    /// </summary>
    public static class Tabgroup
    {
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_core_previewTabGroup
      {
        get
        {
            return "esri_core_previewTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_parcelfabric_CoreTabGroup
      {
        // The casing is "parcelfabric" here and "parcelTab" in the tab list; each is kept as
        // written.
        get
        {
            return "esri_parcelfabric_CoreTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_layouts_activatedMapTabGroup
      {
        get
        {
            return "esri_layouts_activatedMapTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_layouts_layoutTabGroup
      {
        get
        {
            return "esri_layouts_layoutTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_layouts_selectionTabGroup
      {
        get
        {
            return "esri_layouts_selectionTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_TableViewTabGroup
      {
        // "TableViewTabGroup" starts with an uppercase T, and "tableLayerTabGroup" just below
        // starts with a lowercase one. The two values are distinct and must not be normalised.
        get
        {
            return "esri_mapping_TableViewTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_tableLayerTabGroup
      {
        get
        {
            return "esri_mapping_tableLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_featureLayerTabGroup
      {
        get
        {
            return "esri_mapping_featureLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_streamLayerTabGroup
      {
        get
        {
            return "esri_mapping_streamLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_subtypeGroupLayerTabGroup
      {
        get
        {
            return "esri_mapping_subtypeGroupLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_cadLayerTabGroup
      {
        get
        {
            return "esri_mapping_cadLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_DataSourceTabGroup
      {
        get
        {
            return "esri_mapping_DataSourceTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_rasterLayerTabGroup
      {
        get
        {
            return "esri_mapping_rasterLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_annotationLayerTabGroup
      {
        get
        {
            return "esri_mapping_annotationLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_dimensionLayerTabGroup
      {
        get
        {
            return "esri_mapping_dimensionLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_mosaicLayerTabGroup
      {
        get
        {
            return "esri_mapping_mosaicLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_mosaicImageSubLayerTabGroup
      {
        get
        {
            return "esri_mapping_mosaicImageSubLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_imageServiceLayerTabGroup
      {
        get
        {
            return "esri_mapping_imageServiceLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_mixedLayerTabGroup
      {
        get
        {
            return "esri_mapping_mixedLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_wmsSubLayerTabGroup
      {
        get
        {
            return "esri_mapping_wmsSubLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_legendClassTabGroup
      {
        get
        {
            return "esri_mapping_legendClassTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_mapTabGroup
      {
        get
        {
            return "esri_mapping_mapTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_kmlLayerTabGroup
      {
        get
        {
            return "esri_mapping_kmlLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_vectorTileLayerTabGroup
      {
        get
        {
            return "esri_mapping_vectorTileLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_mapping_sceneLayerTabGroup
      {
        get
        {
            return "esri_mapping_sceneLayerTabGroup";
        }
      }
      /// <summary>
      /// Tab group identifier
      /// </summary>
      public static string esri_workflow_workflowTabGroup
      {
        get
        {
          return "esri_workflow_workflowTabGroup";
        }
      }
    }

    /// <summary>
    /// Known ArcGIS tools
    /// </summary>
    public static partial class Tool
    {
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_dataReviewer_evalfeaturesmapcoord
      {
        // This tool identifier is entirely lowercase after its prefix, unlike the editing tools
        // that follow. It is kept exactly as written.
        get
        {
            return "esri_dataReviewer_evalfeaturesmapcoord";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_PushPullTool
      {
        get
        {
            return "esri_editing_PushPullTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ModifyPushPullTool
      {
        get
        {
            return "esri_editing_ModifyPushPullTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_GetPointTool
      {
        get
        {
            return "esri_editing_GetPointTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_TraceTraverseTool
      {
        get
        {
            return "esri_editing_TraceTraverseTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchPointTool
      {
        get
        {
            return "esri_editing_SketchPointTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPointTool
      {
        get
        {
            return "esri_editing_SketchMultiPointTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchLineTool
      {
        get
        {
            return "esri_editing_SketchLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchTwoPointLineTool
      {
        get
        {
            return "esri_editing_SketchTwoPointLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchRightLineTool
      {
        get
        {
            return "esri_editing_SketchRightLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchRadialLineTool
      {
        get
        {
            return "esri_editing_SketchRadialLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchCircleLineTool
      {
        get
        {
            return "esri_editing_SketchCircleLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchRectangleLineTool
      {
        get
        {
            return "esri_editing_SketchRectangleLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchEllipseLineTool
      {
        get
        {
            return "esri_editing_SketchEllipseLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchFreehandLineTool
      {
        get
        {
            return "esri_editing_SketchFreehandLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchTraceLineTool
      {
        get
        {
            return "esri_editing_SketchTraceLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchTracePolygonTool
      {
        get
        {
            return "esri_editing_SketchTracePolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchPolygonTool
      {
        get
        {
            return "esri_editing_SketchPolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchRightPolygonTool
      {
        get
        {
            return "esri_editing_SketchRightPolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchCirclePolygonTool
      {
        get
        {
            return "esri_editing_SketchCirclePolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchRectanglePolygonTool
      {
        get
        {
            return "esri_editing_SketchRectanglePolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchEllipsePolygonTool
      {
        get
        {
            return "esri_editing_SketchEllipsePolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchFreehandPolygonTool
      {
        get
        {
            return "esri_editing_SketchFreehandPolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchPointAtLineEndPointsTool
      {
        get
        {
            return "esri_editing_SketchPointAtLineEndPointsTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchAutoCompletePolygonTool
      {
        get
        {
            return "esri_editing_SketchAutoCompletePolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchAutoCompleteFreehandPolygonTool
      {
        get
        {
            return "esri_editing_SketchAutoCompleteFreehandPolygonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchHorizontalAnnoTool
      {
        get
        {
            return "esri_editing_SketchHorizontalAnnoTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchStraightAnnoTool
      {
        get
        {
            return "esri_editing_SketchStraightAnnoTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchCurvedAnnoTool
      {
        get
        {
            return "esri_editing_SketchCurvedAnnoTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ReshapeFeature
      {
        // Some tool identifiers, such as "ReshapeFeature", "CreateAndCutFeatures" and
        // "ModifyFeatureImpl", lack the "Tool" suffix. Lookups need the exact text, so the suffix
        // must not be added.
        get
        {
            return "esri_editing_ReshapeFeature";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ReplaceMultiPatchTool
      {
        get
        {
            return "esri_editing_ReplaceMultiPatchTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ExtendTrimTool
      {
        get
        {
            return "esri_editing_ExtendTrimTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_BufferFeaturesTool
      {
        get
        {
            return "esri_editing_BufferFeaturesTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SplitLineTool
      {
        get
        {
            return "esri_editing_SplitLineTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SplitTool
      {
        get
        {
            return "esri_editing_SplitTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_RightAngleTool
      {
        get
        {
            return "esri_editing_RightAngleTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_AlignEdgeTool
      {
        get
        {
            return "esri_editing_AlignEdgeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_AlignFeaturesTool
      {
        get
        {
            return "esri_editing_AlignFeaturesTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ModifyEdgeTool
      {
        get
        {
            return "esri_editing_ModifyEdgeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ReshapeEdgeTool
      {
        get
        {
            return "esri_editing_ReshapeEdgeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SelectTopologyTool
      {
        get
        {
            return "esri_editing_SelectTopologyTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SplitFeatureTool
      {
        get
        {
            return "esri_editing_SplitFeatureTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_PlanarizeLineFeaturesTool
      {
        get
        {
            return "esri_editing_PlanarizeLineFeaturesTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_TopologyFixTool
      {
        get
        {
            return "esri_editing_TopologyFixTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_MoveToFeaturesTool
      {
        get
        {
            return "esri_editing_MoveToFeaturesTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ExplodeFeaturesTool
      {
        get
        {
            return "esri_editing_ExplodeFeaturesTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_InteractiveExplodeTool
      {
        get
        {
            return "esri_editing_InteractiveExplodeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ConstructPolygonsTool
      {
        get
        {
            return "esri_editing_ConstructPolygonsTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_DuplicateVerticalTool
      {
        get
        {
            return "esri_editing_DuplicateVerticalTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_CreateAndCutFeatures
      {
        get
        {
            return "esri_editing_CreateAndCutFeatures";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ModifyFeatureImpl
      {
        // The value ends in "Impl", and that ending is part of the identifier.
        get
        {
            return "esri_editing_ModifyFeatureImpl";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchCubeTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchCubeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchCylinderTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchCylinderTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchSphereTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchSphereTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchConeTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchConeTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchTetraTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchTetraTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchHexagonTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchHexagonTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchDiamondTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchDiamondTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_SketchMultiPatchSphereFrameTool
      {
        get
        {
            return "esri_editing_SketchMultiPatchSphereFrameTool";
        }
      }
      /// <summary>
      /// Tool identifier
      /// </summary>
      public static string esri_editing_ElevationPicker
      {
        // "ElevationPicker" is also without the "Tool" suffix and must stay that way for the name
        // to match.
        get
        {
            return "esri_editing_ElevationPicker";
        }
      }
    }
  }
}
