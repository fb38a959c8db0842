/*
 * Adds a delete item, and in one case a second "delete with parent" item. The second item is added
 * only when the current selection cannot be deleted as it is but CanDeleteElementWithParent allows
 * it. Each step makes a new DeleteService, and every call receives the tree view service and the
 * element's project configuration.
 */
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Command;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Component.Project.Model;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    /// <summary>
    /// context menu for delete element
    /// </summary>
    public class ContextMenuActionDelete : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // Whether the selection may be deleted is asked once, when the menu is built; the
            // delete command's lambda captures this local.
            bool isDeletable = new DeleteService().AreAllSelectedElementsDeletable(service, element.ProjectConfig);

            // The delete item is always listed. It is enabled or greyed out according to the
            // captured result, which is not re-evaluated while the menu stays open.
            contextItems.Add(new ContextMenuElement
            {
                InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_DEL"),
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE"),
                Parameter = null,
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_DELETE"),
                Command = new DelegatedCommand(t => isDeletable,
                                               o =>
                                               {
                                                   // The command parameter o goes along; the elements
                                                   // to delete are the tree view's selection.
                                                   return new DeleteService().ExecuteDeleteElement(service,
                                                                                        element.ProjectConfig,
                                                                                        o);
                                               })
            });

            // The && skips the with-parent check when the selection is deletable as it is. So at
            // most one of the two delete paths is ever enabled.
            if (!isDeletable && new DeleteService().CanDeleteElementWithParent(service, element.ProjectConfig))
            {
                // Its can-execute is always true, because the condition was already checked before
                // the item was added.
                contextItems.Add(new ContextMenuElement
                {
                    Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_WITH_PARENT"),
                    Parameter = null,
                    ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_WITH_PARENT"),
                    Command = new DelegatedCommand(t => true,
                                                   o =>
                                                   {
                                                       // Passes the command parameter along, just as the
                                                       // plain delete does.
                                                       return new DeleteService().ExecuteDeleteElementsCommonParent(service, element.ProjectConfig, o);
                                                   })
                });
            }
        }
    }
}
