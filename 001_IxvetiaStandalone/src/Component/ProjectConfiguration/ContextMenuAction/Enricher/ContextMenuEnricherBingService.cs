/*
 * Adds the Bing map services as sub-entries of a context-menu element, but only when the requested
 * element name is the Bing search map service. Any other name, or a null parameter, leaves the
 * menu unchanged. Each listed service is added through a new ServiceElementService.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	public class ContextMenuEnricherBingService : IContextMenuEnricher
	{
		public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems,
			ContextMenuElement element, NewItemCommandParameter parameter)
		{
			if (!string.Equals(parameter?.ElementName,
				BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE)) return;
			var serviceList = BingServiceInformation.GetServiceList("");
			serviceList.ForEach(service => {
				new ServiceElementService().AddServiceToContextMenuElement(treeModelElement, allSelectedItems, service, element);
			});
		}
	}
}
