/*
 * Adds a null entry and then Expand and Collapse items for the clicked element. Both are enabled
 * only when the element has children, at most one item is selected, and IsAlreadyExpanded reports
 * that the element is not already in the target state. Running either item starts ExpandRecursive
 * on a background task and returns a completed task at once. When the expansion finishes, the task
 * raises IsEnabled change notifications so that the items' enablement can be re-read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.Globalisation;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
	public class ContextMenuActionExpandReduce : IContextMenuAction
	{
		public void AddToContextMenuListIfNecessary(
			XmlTreeViewService service, XmlTreeModelElement element, 
			List<XmlTreeModelElement> allSelectedItems, 
			EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, 
			IList<ContextMenuElement> contextItems)
		{
			contextItems.Add(null);
			var item1 = new ContextMenuElement()
			{
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_EXPAND"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_EXPAND"),
				Command = new DelegatedCommand(
					t => element.Element.Children.Count() > 0 && allSelectedItems.Count <= 1 && 
					     !element.IsAlreadyExpanded(true),
					t =>
					{
						// The command returns before the recursive expansion ends, so the menu is
						// not blocked while a large subtree expands.
						_ = Task.Run(async () =>
						{
							await element.ExpandRecursive(true);
							// Caliburn's expression overload takes only the property name from the
							// lambda. Each pass therefore raises IsEnabled on element itself, once
							// per menu item; ToList takes a snapshot of the list first.
							contextItems.ToList().ForEach(c =>
							{
								element.NotifyOfPropertyChange(() => c.IsEnabled);
							});
						});
						return Task.FromResult(0);
					})
			};
			// Collapse mirrors Expand, passing false to both IsAlreadyExpanded and
			// ExpandRecursive.
			var item2 = new ContextMenuElement()
			{
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_COLLAPSE"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_COLLAPSE"),
				Command = new DelegatedCommand(
					t => element.Element.Children.Count() > 0 && allSelectedItems.Count <= 1 && 
					     !element.IsAlreadyExpanded(false),
					t =>
					{
						_ = Task.Run(async () =>
						{
							await element.ExpandRecursive(false);
							contextItems.ToList().ForEach(c =>
							{
								element.NotifyOfPropertyChange(() => c.IsEnabled);
							});
						});
						return Task.FromResult(0);
					})
			};

			contextItems.Add(item1);
			contextItems.Add(item2);
		}
	}
}
