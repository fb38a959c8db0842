/*
 * Supplies the "add all project tiles" entry for the landing page project titles element, only in
 * application configurations. The bulk add calls BralemexSchemaProjectService.AddAllProjectTiles
 * with the profile's project language and WO project path, and the projectLanguage argument is not
 * read.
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
  public class ContextMenuEnricheAddAllLandingPageProjectIds : ContextMenuEnricheAddAllBase
  {
    public override string AddAllTextKey => "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_LANDING_PAGE_PROJECT_TILE";

    public override string AddAllSuccessTextKey =>
      "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_LANDING_PAGE_PROJECT_TILE_SUCCESS";

    public override int AddAllFunction( Ixvetia.Shared.ConfigurationProfile profile,
        IProjectConfiguration projectConfiguration, IXmlElement filterList,
        string elementName, string projectLanguage ) => new BralemexSchemaProjectService()
            .AddAllProjectTiles( projectConfiguration, filterList, elementName,
              profile.ProjectLanguage, profile.WOProjectPath );

    /// <summary>
    /// Only the landing page project titles element maps to a target; other names throw, and the
    /// base class does not call this for them because the permission check tests the same condition
    /// first.
    /// </summary>
    public override List<string> GetTargetLayerElementName( string name )
    {
      if (BralemexSchemaElementService.IsElementLandingPageProjectTitles(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILE
        };
      throw new NotImplementedException("AddToContextMenuListIfNecessary(): Undefined landing page element");
    }

    /// <summary>
    /// Both conditions must hold, so the same element in a WO project gets no entry.
    /// </summary>
    public override bool IsActionAllowedOnContextMenuElement( IProjectConfiguration projectConfiguration,
      string elementName ) =>
      projectConfiguration.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration &&
      BralemexSchemaElementService.IsElementLandingPageProjectTitles( elementName );
  }
}
