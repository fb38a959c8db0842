/*
 * Adds a null marker and then four move items for the selected tree elements, in the order top,
 * up, down, bottom. The gesture text of each item is only a label string: Ctrl plus Q, A, S or Y.
 * Each can-execute joins a flag computed once at build time with a DropMoveService check that runs
 * again every time the command is queried. Each execute calls the matching DropMoveService move
 * with the tree view service and the element's project configuration. When the feature flag is set
 * and the element belongs to a common-ground configuration, all four items stay disabled.
 */
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Command;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.Project.Model;
using System.Collections.Generic;
using Ixvetia.Shared;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    /// <summary>
    /// context menu for common actions up down top bottom
    /// </summary>
    public class ContextMenuActionMoveUpDownTopBottom : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // The marker goes in before the move group, so it precedes the four items in the list.
            contextItems.Add(null);

            // If there exist a CommonGroundProjectConfiguration, move is only allowed in the first project
            bool isNotDisabledByCommonGroundProject = !FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 ||
                !CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(element?.ProjectConfig);

            // Top: because of &&, CanElementMoveTop is not called while the captured flag is
            // false.
            ContextMenuElement contextMenuElementTop = new ContextMenuElement
            {
                Command = new DelegatedCommand(o => isNotDisabledByCommonGroundProject && new DropMoveService().CanElementMoveTop(service,
                                                                                                  element.ProjectConfig),
                                               o =>
                                               {
                                                   return new DropMoveService().ExecuteElementMoveTop(service, element.ProjectConfig);
                                               }),
                InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+Q",
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOP"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_TOP")
            };

            // Up: same guard as Top, with CanElementMoveUp deciding whether a single step up is
            // possible.
            ContextMenuElement contextMenuElementUp = new ContextMenuElement
            {
                Command = new DelegatedCommand(o => isNotDisabledByCommonGroundProject && new DropMoveService().CanElementMoveUp(service, element.ProjectConfig),
                                               o =>
                                               {
                                                   return new DropMoveService().ExecuteElementMoveUp(service, element.ProjectConfig);
                                               }),
                InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+A",
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_UP"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_UP")
            };

            // Down: same guard as Top, with CanElementMoveDown deciding whether a single step down
            // is possible.
            ContextMenuElement contextMenuElementDown = new ContextMenuElement
            {
                Command = new DelegatedCommand(o => isNotDisabledByCommonGroundProject && new DropMoveService().CanElementMoveDown(service, element.ProjectConfig),
                                               o =>
                                               {
                                                   return new DropMoveService().ExecuteElementMoveDown(service, element.ProjectConfig);
                                               }),
                InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+S",
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DOWN"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_DOWN")
            };

            // Bottom: same guard as Top, with CanElementMoveBottom deciding whether the element
            // can go to the last place.
            ContextMenuElement contextMenuElementBottom = new ContextMenuElement
            {
                Command = new DelegatedCommand(o => isNotDisabledByCommonGroundProject && new DropMoveService().CanElementMoveBottom(service,
                                                                                                    element.ProjectConfig),
                                               o =>
                                               {
                                                   return new DropMoveService().ExecuteElementMoveBottom(service, element.ProjectConfig);
                                               }),
                InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+Y",
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_BOTTOM"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_BOTTOM")
            };

            // The order of these Add calls is the order shown in the menu.
            contextItems.Add(contextMenuElementTop);
            contextItems.Add(contextMenuElementUp);
            contextItems.Add(contextMenuElementDown);
            contextItems.Add(contextMenuElementBottom);
        }
    }
}
