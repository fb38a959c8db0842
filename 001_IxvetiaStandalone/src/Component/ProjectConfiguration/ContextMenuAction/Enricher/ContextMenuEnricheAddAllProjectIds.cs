/*
 * Supplies the "add all project infos" entry for the project infos element, only in application
 * configurations. The bulk add calls BralemexSchemaProjectService.AddAllProjectInfos with the
 * profile's project language and WO project path, and the projectLanguage argument is not read.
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
  public class ContextMenuEnricheAddAllProjectIds : ContextMenuEnricheAddAllBase
  {
    public override string AddAllTextKey => "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_PROJECT_INFOS";

    public override string AddAllSuccessTextKey => "PROJECTTREEVIEW_CONTEXTMENU_ADD_ALL_PROJECT_INFO_SUCCESS";

    public override int AddAllFunction( Ixvetia.Shared.ConfigurationProfile profile,
        IProjectConfiguration projectConfiguration, IXmlElement filterList,
        string elementName, string projectLanguage ) => new BralemexSchemaProjectService()
            .AddAllProjectInfos( projectConfiguration, filterList, elementName,
              profile.ProjectLanguage, profile.WOProjectPath );

    /// <summary>
    /// The project infos element has a single target; other names throw, but the base checks the
    /// permission first.
    /// </summary>
    public override List<string> GetTargetLayerElementName( string name )
    {
      if (BralemexSchemaElementService.IsElementProjectInfos(name))
        return new List<string>
        {
          BralemexSchemaConstants.ELEMENT_SEARCH_PROJECT_INFO,
        };
      throw new NotImplementedException("AddToContextMenuListIfNecessary(): Undefined layer element");
    }

    /// <summary>
    /// Both conditions must hold, so a project infos element in a WO project gets no entry.
    /// </summary>
    public override bool IsActionAllowedOnContextMenuElement( IProjectConfiguration projectConfiguration,
      string elementName ) =>
      projectConfiguration.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration &&
      BralemexSchemaElementService.IsElementProjectInfos( elementName );
  }
}
