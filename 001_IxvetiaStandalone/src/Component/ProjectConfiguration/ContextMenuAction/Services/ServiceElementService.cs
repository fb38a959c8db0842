/*
 * Builds context menu entries that add a known GIS service under a tree element, and warms
 * tooltips for the preconfigured service lists in the background. Each entry's command is enabled
 * only for a single selection whose children do not already hold that service. Running the entry
 * creates the service element on a worker thread and then notifies the tree element of the new
 * child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
  public class ServiceElementService
  {
    /// <summary>
    /// Walks the ArcGIS Online, Bing and OpenStreetMap service lists on a worker thread, waiting 3
    /// seconds before each one and then building its tooltip on the UI thread; the result is not
    /// kept. With 10 services, the last tooltip is built after about 30 seconds.
    /// </summary>
    public static void PreLoadContextMenu()
    {
      Task.Run(delegate
      {
        foreach ( var service in ArcGisOnlineHostedServiceInformation.GetPreconfiguredArcGisOnlineServices()
          .Concat( BingServiceInformation.GetServiceList( "" ) )
          .Concat( OsmServiceInformation.GetServiceList() ) )
        {
          Thread.Sleep( 3000 );
          DispatcherHelper.ExecuteOnUiThreadSupportTesting( delegate
              {
                MenuItemImageTooltipHelper.GetToolTipFromStyle( service.ThumbnailStyle );
              },
              false );
        }
      } );
    }

    public void AddServiceToContextMenuElement( XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems,
      ServiceInformationDto service, ContextMenuElement contextMenuElement )
    {
      // The can-execute test requires at most one selected item and no child matching the service.
      // A child matches when its normalised server equals the service URL, or, for a Bing service,
      // when its map type matches. For an OpenStreetMap service, a child matches when its server
      // attribute is empty and the service has no REST URL.
      var owner = new ContextMenuElement
      {
        Text = service.ServiceNameRest,
        ToolTip = MenuItemImageTooltipHelper.GetToolTipFromStyle( service.ThumbnailStyle ),
        Command = new DelegatedCommand( e =>
              allSelectedItems.Count <= 1 &&
              !(element?.Children?.Any( a => string.Equals( 
                  a.Element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, false),
                  service.ServiceUrlNormalised )
                || service is BingServiceInformation
                && string.Equals( a.Element.GetAttribute( BralemexSchemaConstants.ATTRIBUTE_BING_MAP_TYPE, false ),
                  ((BingServiceInformation)service).BingMapType )
                || service is OsmServiceInformation
                && string.IsNullOrEmpty( a.Element.GetAttribute( BralemexSchemaConstants.ATTRIBUTE_SERVER, false ) )
                && service.ServiceUrlRest == null ) == true),
          parameter =>
          {
            // The command returns a completed task at once while the service is still being
            // created on the worker thread.
            Task.Run( () =>
            {
              // The service is created under the clicked element's path in the project language;
              // only the first tuple item is used, and it is null when CreateService returns null.
              IXmlElement newXmlElement =
                new BralemexSchemaCreateGisServicesService().CreateService( element.ProjectConfig.BralemexSchema,
                  element.ProjectConfig.XmlModel, service,
                  element.ConfigurationProfile.ProjectLanguage, false, false, false, false,
                  element?.Element?.PathStringWithSlashes )?.Item1;
              element.ChildrenHasBeenCreated( newXmlElement );
            } );
            return Task.FromResult( 0 );
          } )
      };
      contextMenuElement.SubContextMenuElements.Add( owner );
    }
  }
}
