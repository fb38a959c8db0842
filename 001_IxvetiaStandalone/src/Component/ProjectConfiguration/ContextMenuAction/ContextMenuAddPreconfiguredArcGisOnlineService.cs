/*
 * Adds two submenus to map collection elements, except in landing page configurations: ArcGIS
 * Online hosted services and ArcGIS Online vector tile services. ServiceElementService fills each
 * submenu once per preconfigured service. Both submenus are disabled when more than one tree item
 * is selected.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    using System.Collections.Generic;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared.ContextMenu;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
    using Ixvetia.XmlModel.Bralemex.Service;

    public class ContextMenuAddPreconfiguredArcGisOnlineService : IContextMenuAction
    {
        /// <summary>
        /// The &amp;&amp; short-circuits, so element.ProjectConfig is read only after
        /// IsMapCollection has accepted a non-null element name.
        /// </summary>
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // add only for overview map
            if (BralemexSchemaElementService.IsMapCollection(element?.Element?.Name) && element.ProjectConfig.ProjectconfigurationType != XmlModel.ProjectconfigurationType.LandingPage)
            {
                // This element acts as a parent container. IsElementEnabled is fixed when the menu
                // is built, so with two selected items it is false.
                ContextMenuElement preconfigured = new ContextMenuElement()
                {
                        Text = GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE"),
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_ADD"),
                        IsElementEnabled = allSelectedItems.Count <= 1
                };
                // A new ServiceElementService is created for each service, and each call receives
                // preconfigured as its target element.
                ArcGisOnlineHostedServiceInformation.GetPreconfiguredArcGisOnlineServices().ForEach(s => new ServiceElementService().AddServiceToContextMenuElement(element, allSelectedItems, s, preconfigured));
                // Unlike the other actions, no null entry is added before these submenus.
                contextItems.Add(preconfigured);

                // add vector tiles
                preconfigured = new ContextMenuElement()
                {
                        Text = GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE_VECTORTILE"),
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_ADD"),
                        IsElementEnabled = allSelectedItems.Count <= 1
                };
                // The same filling pattern is repeated with a new container for the vector tile
                // list.
                ArcGisServiceInformation.GetPreconfiguredArcGisOnlineVectorTilesServices().ForEach(s => new ServiceElementService().AddServiceToContextMenuElement(element, allSelectedItems, s, preconfigured));
                contextItems.Add(preconfigured);
            }
        }
    }
}
