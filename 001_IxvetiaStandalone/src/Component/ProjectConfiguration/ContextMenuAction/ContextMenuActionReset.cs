/*
 * Always adds a reset item. Its enabled state comes from ResetService.CanResetElements, which
 * takes no arguments and so does not depend on this element. Its execution passes the clicked
 * element and the whole selection to ExecuteResetElementsWithQuestion.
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
    /// context menu for reset element
    /// </summary>
    public class ContextMenuActionReset : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // No Parameter is set, so the command receives none; the captured element and
            // selection are all it uses.
            ContextMenuElement contextMenuElementReset = new ContextMenuElement
            {
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_RESET_ELEMENT"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_RESET_ELEMENT"),
                Command = new DelegatedCommand(e => new ResetService().CanResetElements(),
                                               o =>
                                               {
                                                   // A new ResetService is made per click, and the
                                                   // whole selected list goes along with the element.
                                                   return new ResetService().ExecuteResetElementsWithQuestion(element, allSelectedItems);
                                               })
            };

            // Appended without a marker, so it follows whatever the previous action added.
            contextItems.Add(contextMenuElementReset);
        }
    }
}
