/*
 * For an element that BralemexSchemaToolMeetingpointService recognises as a tool meetingpoint,
 * adds a null marker and two always-enabled items. One adds the default meetingpoints to the
 * element's XML and the other adds the emergency meetingpoints. Both then publish an
 * element-changed event through the element's event aggregator. Each command finishes
 * synchronously and returns an already completed task.
 */
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Command;
using Ixvetia.Globalisation.Helper;
using System.Threading.Tasks;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.Project.Model;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    /// <summary>
    /// context menu for add tool meetingpoint
    /// </summary>
    public class ContextMenuActionToolMeetingpoint : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // With no element, nothing is added.
            if (element != null)
            {
                if (new BralemexSchemaToolMeetingpointService().IsToolMeetingpoint(element?.Element))
                {
                    contextItems.Add(null);

                    // Standard item: its command parameter is unused, and the work targets the
                    // element captured here.
                    contextItems.Add(new ContextMenuElement
                    {
                        Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOL_MEETINGPOINT_STANDARD"),
                        Parameter = null,
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOL_MEETINGPOINT_STANDARD"),
                        Command = new DelegatedCommand(t => true,
                                                       o =>
                                                       {
                                                           // The meetingpoints are added before the event is
                                                           // published, so listeners see the new children when
                                                           // they handle it.
                                                           new BralemexSchemaToolMeetingpointService().AddDefaultMeetingpoints(element.ProjectConfig, element.Element);
                                                           EventHelper.PublishElementChanged(element.Element, element.ProjectConfig, element.EventAggregator);

                                                           // The task returned is already complete, because all
                                                           // of the work above has run by then.
                                                           return Task.FromResult(0);
                                                       })
                    });

                    // Emergency item: built the same way as the standard one, but it calls the
                    // emergency variant.
                    contextItems.Add(new ContextMenuElement
                    {
                        Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOL_MEETINGPOINT_EMERGENCY"),
                        Parameter = null,
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOL_MEETINGPOINT_EMERGENCY"),
                        Command = new DelegatedCommand(t => true,
                                                       o =>
                                                       {
                                                           // Same order as the standard item: change the XML
                                                           // first, then publish.
                                                           new BralemexSchemaToolMeetingpointService().AddEmergencyMeetingpoints(element.ProjectConfig, element.Element);
                                                           EventHelper.PublishElementChanged(element.Element, element.ProjectConfig, element.EventAggregator);

                                                           return Task.FromResult(0);
                                                       })
                    });
                }
            }
        }
    }
}
