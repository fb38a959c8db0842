/*
 * For a layer-grouping element, adds a null entry and an item that asks for the table of contents
 * to be taken from the connected service. The item does no work itself. It publishes a
 * TakeTocFromService event carrying the element through DispatcherHelper, and a handler elsewhere
 * acts on it. It is enabled only when the element or a parent is connected and some connection's
 * project service id equals the element's map id. Unlike the import-fields check, it does not look
 * at a connection's error state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
	public class ContextMenuActionTakeTocFromService : IContextMenuAction
	{
		public void AddToContextMenuListIfNecessary(
			XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, 
			EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, 
			IList<ContextMenuElement> contextItems)
		{
			// The null-conditional access makes a missing element or XML element skip the item
			// entirely.
			if (BralemexSchemaElementService.IsLayerGrouping(element?.Element?.Name))
			{
				contextItems.Add(null);

				var item19 = new ContextMenuElement()
				{
					Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TAKE_FROM_SERVICE"),
					Parameter = null,
					ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TAKE_FROM_SERVICE"),
					Command = new DelegatedCommand(
						t => element.IsServiceOrLayerOrFromParentConnected && 
						     esriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.Any(ec => 
							     string.Equals(ec.ProjectServiceID, element.MapIdFromThisOrParent)),
						o =>
						{
							DispatcherHelper.PublishOnUiThreadSupportTesting(element.EventAggregator, 
								new Event<XmlTreeModelElement>(element, EventType.TakeTocFromService, element.ProjectConfig));
							// The returned task is already complete, because publishing the event
							// is the whole action.
							return System.Threading.Tasks.Task.FromResult(0);
						})
				};
				contextItems.Add(item19);
			}
		}
	}
}
