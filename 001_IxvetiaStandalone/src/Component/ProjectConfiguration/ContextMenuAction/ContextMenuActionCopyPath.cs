/*
 * Adds a "copy path" item only when the configuration profile is in debug mode. A null entry goes
 * ahead of it, the same marker the other actions place before a group. The item can run when at
 * most one tree item is selected, and it hands the service and the clicked element to
 * CopyPathService.
 */
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Command;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Globalisation.Helper;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    /// <summary>
    /// copy path context menu
    /// </summary>
    public class ContextMenuActionCopyPath : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // A null service counts as not in debug mode, so nothing is added.
            if (service?.ConfigurationProfile.IsDebugMode != true)
            {
                return;
            }

            // Enabled for zero or one selected item. Parameter stays null because the command
            // works on the captured service and element.
            ContextMenuElement contextMenuElementCopyPath = new ContextMenuElement
            {
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_COPY_PATH"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_COPY_PATH"),
                Parameter = null,
                Command = new DelegatedCommand(t => allSelectedItems.Count <= 1,
                                               o =>
                                               {
                                                   return new CopyPathService().ExecuteCopyPath(service, element);
                                               })
            };

            // Marker entry first, then the item, so the pair stays together in the list.
            contextItems.Add(null);
            contextItems.Add(contextMenuElementCopyPath);
        }
    }
}
