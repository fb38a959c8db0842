/*
 * Adds "add all" entries to a context menu. An entry is added when the menu element is the
 * add-new-element entry and a subclass allows the action for the clicked tree node. One submenu
 * item is generated for each target element name the subclass returns. Subclasses supply the
 * localisation keys, the permission check, the target names and the bulk-add function, which
 * returns a count. Each generated command runs that function, publishes change events only when
 * the count is above zero, and shows an info notification either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
  public abstract class ContextMenuEnricheAddAllBase : IContextMenuEnricher
  {
    public void EnrichContextMenuElement( XmlTreeModelElement treeModelElement,
      List<XmlTreeModelElement> allSelectedItems, ContextMenuElement element,
      NewItemCommandParameter parameter )
    {
      // Only the add-new-element entry is enriched; any other menu element passes through
      // unchanged.
      if( string.Equals( element.Id, ContextMenuActionAdd.CONTEXTMENU_ADD_NEW_ELEMENT ) )
      {
        // The permission check runs before the target lookup, so subclasses may throw in
        // GetTargetLayerElementName for names they never allow here.
        if( IsActionAllowedOnContextMenuElement( treeModelElement.ProjectConfig, treeModelElement?.Element?.Name ) )
        {
          var targetNames = GetTargetLayerElementName( treeModelElement?.Element?.Name );
          if( targetNames.Count > 0 )
          {
            // A null entry is inserted once, ahead of the generated items, and only when at least
            // one target exists, so an empty target list leaves the submenu untouched.
            element.SubContextMenuElements.Add( null );
          }

          targetNames.ForEach
          (
            targetElementName =>
              element.SubContextMenuElements.Add
              (
                GenerateContextMenuElement( treeModelElement.NotificationService, treeModelElement.EventAggregator,
                  treeModelElement.ConfigurationProfile,
                  treeModelElement.ProjectConfig, treeModelElement.Element, targetElementName )
              )
          );
        }
      }
    }

    /// <summary>
    /// Text and tooltip use the same localised label, and the command can always execute.
    /// </summary>
    private ContextMenuElement GenerateContextMenuElement( INotificationService notificationService, IEventAggregator eventAggregator,
      Ixvetia.Shared.ConfigurationProfile profile, IProjectConfiguration projectConfiguration, IXmlElement element, string targetElementName ) =>
        new ContextMenuElement
        {
          Text = GenerateSchemaElementName( profile, projectConfiguration, element?.Name, targetElementName ),
          Parameter = null,
          ToolTip = GenerateSchemaElementName( profile, projectConfiguration, element?.Name, targetElementName ),
          Command = new DelegatedCommand( t => true,
            o =>
            {
              // The count fills the success message, so a result of 0 still shows a notification
              // but skips both change events.
              var addAllProjectText = AddAllFunction( profile, projectConfiguration, element,
                targetElementName, profile.ProjectLanguage );
              if( addAllProjectText > 0 )
              {
                // Publishing on the element first and then raising XmlModifiedOnTreeview on the UI
                // thread tells listeners about the change after the bulk add has finished.
                EventHelper.PublishElementChanged( element, projectConfiguration, eventAggregator );
                DispatcherHelper.PublishOnUiThreadSupportTesting( eventAggregator,
                  new Event( EventType.XmlModifiedOnTreeview, projectConfiguration ) );
              }

              notificationService.ShowNotificationByMessage( NotificationType.Info,
                string.Format( GlobalisationHelper.LocaliseString( AddAllSuccessTextKey ), addAllProjectText ) );
              return Task.FromResult( 0 );
            } )
        };

    /// <summary>
    /// Finds the schema element with the target name whose parent has the clicked element's name,
    /// takes its annotated name in the profile's UI language, and formats it into the AddAllTextKey
    /// text; with no matching parent, FirstOrDefault passes null to the lookup.
    /// </summary>
    private string GenerateSchemaElementName( Ixvetia.Shared.ConfigurationProfile profile, IProjectConfiguration projectConfiguration,
        string parentElement, string targetElementName ) =>
      string.Format( GlobalisationHelper.LocaliseString( AddAllTextKey ),
        projectConfiguration.BralemexSchema.GetNodeNameByAnnotation(
          projectConfiguration.XsdModel.GetSchemaElementNodesByName( targetElementName ).OfType<SchemaElementNode>()
            .Where( n => string.Equals( n.Parent.Name, parentElement ) ).FirstOrDefault(),
          GlobalisationHelper.GetLanguageFromCode( profile.Language ) ) );

    public abstract string AddAllTextKey { get; }

    public abstract string AddAllSuccessTextKey { get; }

    public abstract bool IsActionAllowedOnContextMenuElement( IProjectConfiguration projectConfiguration,
      string elementName );

    /// <summary>
    /// Performs the bulk add for the clicked element and returns a count; callers treat any value
    /// above zero as a change to the document.
    /// </summary>
    public abstract int AddAllFunction( Ixvetia.Shared.ConfigurationProfile profile,
      IProjectConfiguration configuration, IXmlElement filterList, string elementName, string projectLanguage );

    /// <summary>
    /// Maps the clicked element's name to the element names to add; each returned name becomes one
    /// submenu entry.
    /// </summary>
    public abstract List<string> GetTargetLayerElementName( string name );
  }
}
