/*
 * Clears the attributes and resource bundles of the selected tree elements and, in WO projects,
 * rebuilds toolbar contents. ExecuteResetElementsWithQuestion decides whether a first question is
 * needed. It then starts ExecuteResetElements on the UI thread, which asks for its own
 * confirmation before changing anything. The reset keeps generated unique key attributes and
 * records whether anything changed. It publishes an XML-modified event only if something changed,
 * then reloads names across the tree.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
  public class ResetService
  {
    public Task<int> ExecuteResetElementsWithQuestion( XmlTreeModelElement treeModelElement,
        List<XmlTreeModelElement> allSelectedItems, object parameter = null )
    {
      // The question is skipped when the helper below returns true; otherwise the user's answer
      // decides.
      bool? doReset = CanResetElementsWithoutQuestion( allSelectedItems )
        ? true
        : treeModelElement.MessageDialogService.ShowDialogByMessage( Shared.Dialogs.MessageDialogType.Question,
          GlobalisationHelper.LocaliseString( "PROJECTTREEVIEW_CONTEXTMENU_RESET_ELEMENT_QUESTION" ) );
      // Only true continues; false or a dismissed dialog (null) ends here.
      if( (doReset ?? false) != false )
      {
        // The reset starts on the UI thread and its returned task is not awaited, so this method
        // returns before the reset completes.
        DispatcherHelper.ExecuteOnUiThreadSupportTesting( () =>
        {
          var resetService = new ResetService();
          resetService.ExecuteResetElements( treeModelElement, allSelectedItems );
        } );
      }

      return Task.FromResult( 0 );
    }

    public bool CanResetElements() => true;

    /// <summary>
    /// True when no selected item is a toolbar, or the first selected toolbar has no children; e.g.
    /// a selection of a layer and a toolbar with three tools gives false, so the question is shown.
    /// </summary>
    public bool CanResetElementsWithoutQuestion( List<XmlTreeModelElement> allSelectedItems ) =>
      allSelectedItems.All( e => !e.Element.Name.Equals( BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR ) ) ||
      allSelectedItems.FirstOrDefault( e => e.Element.Name.Equals( BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR ) ).Element.Children.Count() <= 0 ? true : false;
 

    public async Task<int> ExecuteResetElements( XmlTreeModelElement treeModelElement,
        List<XmlTreeModelElement> allSelectedItems, object parameter = null )
    {
      // Conflict auto-resolution is switched off before the selection is examined, even if the
      // method then stops early.
      treeModelElement.EventAggregator.PublishOnCurrentThreadAsync(
        new Event( EventType.TreeViewSelectedAutoResolveConflictsOff, treeModelElement.ProjectConfig ) );
      List<XmlTreeModelElement> selectedItems = allSelectedItems.ToList();
      // Returns 1 for an empty selection or a declined confirmation, and 0 after a reset.
      if( selectedItems.Count <= 0 )
      {
        return 1;
      }

      bool? doReset =
        treeModelElement.MessageDialogService.ShowDialogByMessage( Shared.Dialogs.MessageDialogType.Question,
          GlobalisationHelper.LocaliseString( "PROJECTTREEVIEW_CONTEXTMENU_RESET_ELEMENT_REALLY" ) );
      // Only an explicit yes goes on; a closed dialog (null) counts as no.
      if( doReset != true )
      {
        return 1;
      }

      var changed = false;
      foreach( XmlTreeModelElement element in selectedItems )
      {
        // Resetting a publisher element also clears the federated server URL cache.
        if( string.Equals( element?.Element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER ) )
        {
          new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
        }
        var attributeNodeBaseCollection = treeModelElement.ProjectConfig.XmlModel.GetSchemaAttributes( element?.Element );
        // Every attribute is removed unless its schema node marks it as a generated unique key;
        // attributes without a schema node are removed too, e.g. an element with a generated id, a
        // name and a url keeps only the id.
        foreach( IXmlAttribute xmlAttribute in element.Element.Attributes )
        {
          var attributeNodeBase =
            attributeNodeBaseCollection.FirstOrDefault( attr => xmlAttribute.Name.Equals( attr.GetName() ) );
          if( attributeNodeBase is null || !attributeNodeBase.IsGeneratedUniqueKeyId)
          {
            element.Element.RemoveAttribute( xmlAttribute.Name );
            changed = true;
          }
        }
      }

      // Every resource bundle child marks the reset as changed, whether or not
      // RemoveResourceBundleIfEmpty actually removes it.
      selectedItems.ToList()
        .ForEach( e => e.ResourceBundleChildren.ToList()
          .ForEach( r =>
          {
            changed = true;
            new BralemexSchemaResourceService().RemoveResourceBundleIfEmpty( treeModelElement.ProjectConfig.XmlModel,
              r.Element );
          } ) );

      // Only WO projects rebuild a toolbar's default tools after clearing it.
      if( treeModelElement.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.WOProject )
      {
        // Each selected toolbar is emptied and refilled with its created elements; its refresh and
        // validation is awaited before the next toolbar.
        foreach( var tool in selectedItems.Where( e => e.Element.Name.Equals( BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR ) ) )
        {
          tool.Element?.RemoveAllChildren();
          new BralemexSchemaToolService().CreateToolbarElements( treeModelElement.ProjectConfig.BralemexSchema,
            treeModelElement.ProjectConfig.XmlModel, tool.Element, false );
          changed = true;
          await tool.RefreshElementAndValidateDocumentAsync( false );
        }
      }

      // Names and connection state are reloaded for each selected item before the modified event
      // and the tree-wide reload.
      selectedItems.ToList().ForEach( s => s.ReloadNameAndIsConnected( false ) );
      if( changed )
      {
        DispatcherHelper.PublishOnUiThreadSupportTesting( treeModelElement.EventAggregator,
          new Event( EventType.XmlModifiedOnTreeview, treeModelElement.ProjectConfig ) );
      }

      if( selectedItems.Count > 0 )
      {
        // One call from the first item reloads names across the whole tree.
        selectedItems.FirstOrDefault().ReloadAllNamesInTree( false );
      }

      return 0;
    }
  }
}
