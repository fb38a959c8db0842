/*
 * Supplies "add all" entries for six kinds of layer and table list elements, only in WO projects.
 * The permission check accepts those kinds, and GetTargetLayerElementName maps each to the element
 * names to fill. Edit layer and table lists map to two names each, so they get two submenu
 * entries. The bulk add calls BralemexSchemaLayerLayerGroupService.AddAllLayers with a predicate
 * that marks layer group layers.
 */
using System;
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
  /// <summary>
  /// Adds all layers or tables to layer lists, only in WO projects.
  /// </summary>
  public class ContextMenuEnricheAddAllLayers : ContextMenuEnricheAddAllBase
  {
    private IProjectConfiguration _ProjectConfiguration;

    public ContextMenuEnricheAddAllLayers( IProjectConfiguration projectConfiguration ) =>
      _ProjectConfiguration = projectConfiguration;

    public override string AddAllTextKey => "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_LAYERS";
    public override string AddAllSuccessTextKey => "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_LAYERS_SUCCESS";

    /// <summary>
    /// The predicate asks the connector names decorator whether name s is a layer group layer; with
    /// no configuration or decorator the null-conditional chain yields null instead of a bool.
    /// </summary>
    public override int AddAllFunction( Ixvetia.Shared.ConfigurationProfile profile,
        IProjectConfiguration projectConfiguration, IXmlElement filterList,
        string elementName, string projectLanguage ) =>
      new BralemexSchemaLayerLayerGroupService()
        .AddAllLayers( projectConfiguration, filterList, elementName,
          s => projectConfiguration?.ConnectorNamesDecorator?.IsLayerGroupLayer( projectConfiguration, s, true ),
          profile.ProjectLanguage );

    /// <summary>
    /// The checks run in this order and the first match wins; a name matching none throws, which
    /// the base class avoids by calling the permission check first.
    /// </summary>
    public override List<string> GetTargetLayerElementName( string name )
    {
      if (BralemexSchemaElementService.IsElementFilterLayers(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_FILTERLAYER
        };
      if (BralemexSchemaElementService.IsElementSnapLayers(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_SNAPLAYER
        };
      if (BralemexSchemaElementService.IsElementLegendDynamic(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_LEGEND_DYNAMIC_LAYER
        };
      if (BralemexSchemaElementService.IsElementLayerList(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_LAYER
        };
      // Edit layer lists return two targets, so the base adds two submenu items: one for edit
      // layers and one for editable feature service tables.
      if (BralemexSchemaElementService.IsElementEditLayers(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER,
          BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING
        };
      // Table lists likewise return two targets, one for map service tables and one for feature
      // service tables.
      if (BralemexSchemaElementService.IsElementTables(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE,
          BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE,
        };
      throw new NotImplementedException("AddToContextMenuListIfNecessary(): Undefined layer element");
    }

    /// <summary>
    /// This accepts exactly the six kinds GetTargetLayerElementName handles, which keeps that
    /// method from throwing when the base calls it.
    /// </summary>
    public override bool IsActionAllowedOnContextMenuElement( IProjectConfiguration projectConfiguration,
      string elementName ) =>
      projectConfiguration.ProjectconfigurationType == ProjectconfigurationType.WOProject &&
      (BralemexSchemaElementService.IsElementFilterLayers( elementName )
       || BralemexSchemaElementService.IsElementSnapLayers( elementName )
       || BralemexSchemaElementService.IsElementLegendDynamic( elementName )
       || BralemexSchemaElementService.IsElementLayerList( elementName )
       || BralemexSchemaElementService.IsElementEditLayers( elementName )
       || BralemexSchemaElementService.IsElementTables( elementName ));
  }
}
