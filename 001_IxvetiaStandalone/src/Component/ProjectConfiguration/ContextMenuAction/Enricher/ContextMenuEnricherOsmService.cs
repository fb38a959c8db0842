/*
 * Adds the OSM map services as sub-entries of a context-menu element when the requested element
 * name is the OSM search map service. It does nothing for any other name or for a null parameter.
 * Each listed service is added through a new ServiceElementService.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	public class ContextMenuEnricherOsmService : IContextMenuEnricher
	{
		public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems,
			ContextMenuElement element, NewItemCommandParameter parameter)
		{
			if (!string.Equals(parameter?.ElementName,
				BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE)) return;
			OsmServiceInformation.GetServiceList().ForEach(service => {
				new ServiceElementService().AddServiceToContextMenuElement(treeModelElement, allSelectedItems, service, element);
			});
		}
	}
}
