/*
 * Adds a null entry and then four clipboard items to a tree-view context menu for the clicked
 * element: cut, copy references, copy and paste. Each item wraps a DelegatedCommand. Its first
 * delegate decides whether the item is enabled, and its second runs the action through a newly
 * created DropMoveService or CutCopyPasteService. Cut and paste are also gated by a flag that is
 * computed once when the menu is built. That flag lets a common-ground project configuration block
 * them while both copy items stay available.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Command;
using Ixvetia.Shared;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
	public class ContextMenuActionCutCopyPaste : IContextMenuAction
	{
		public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, 
			EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
		{
			// A null entry is placed ahead of the clipboard group, as each action in these files
			// does before adding its own items.
			contextItems.Add(null);

			// The cut and paste predicates capture this flag. With the feature flag off it is
			// always true; with it on, it is false only for a common-ground configuration. The
			// element?. access hands null on when there is no element.
			bool isNotDisabledByCommonGroundProject = !FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 ||
			                                          !CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(
				                                          element?.ProjectConfig);

			// Cut passes true to CanElementsCopyCut, while both copy items pass false. The execute
			// delegate forwards the command parameter o with the element's event aggregator,
			// profile and configuration.
			var item19 = new ContextMenuElement()
			{
				InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+X",
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_CUT"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_CUT"),
				Parameter = null,
				Command = new DelegatedCommand(
					t => isNotDisabledByCommonGroundProject && new DropMoveService().CanElementsCopyCut(service, element.ProjectConfig, true),
					o => new CutCopyPasteService().ExecuteCutElement(service, 
						element.EventAggregator, element.ConfigurationProfile, element.ProjectConfig, o))
			};

			// Copy references and plain copy share the same enabled check and differ only in the
			// fourth ExecuteCopyElement argument: true here, false below. This item has no
			// keyboard gesture text.
			var item20 = new ContextMenuElement()
			{
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_COPY_REFERENCES"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_COPY"),
				Parameter = null,
				Command = new DelegatedCommand(
					t => new DropMoveService().CanElementsCopyCut(service, element.ProjectConfig, false),
					o =>
					{
						return new CutCopyPasteService().ExecuteCopyElement(
							service, element.ConfigurationProfile, element.ProjectConfig, true, o);
					})
			};

			var item21 = new ContextMenuElement()
			{
				InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+C",
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_COPY"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_COPY"),
				Parameter = null,
				Command = new DelegatedCommand(
					t => new DropMoveService().CanElementsCopyCut(service, element.ProjectConfig, false),
					o =>
					{
						return new CutCopyPasteService().ExecuteCopyElement(
							service, element.ConfigurationProfile, element.ProjectConfig, false, o);
					})
			};

			// Paste checks the clipboard against every selected item rather than just the clicked
			// one, passing null as the third argument. It also hands the notification service to
			// the paste.
			var item22 = new ContextMenuElement()
			{
				InputGestureText = GlobalisationHelper.LocaliseString("INPUTGESTURETEXT_CONTROL") + "+V",
				Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_PASTE"),
				ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_PASTE"),
				Command = new DelegatedCommand(
					t => isNotDisabledByCommonGroundProject && 
					     new CutCopyPasteService().CanClipboardPaste(allSelectedItems, element.ProjectConfig, null),
					o => new CutCopyPasteService().ExecutePasteElement(
						element.ConfigurationProfile, element.EventAggregator, 
						element.NotificationService, allSelectedItems, element.ProjectConfig, o))
			};

			// The order of these additions gives the menu order: cut, copy references, copy,
			// paste.
			contextItems.Add(item19);
			contextItems.Add(item20);
			contextItems.Add(item21);
			contextItems.Add(item22);
		}
	}
}
