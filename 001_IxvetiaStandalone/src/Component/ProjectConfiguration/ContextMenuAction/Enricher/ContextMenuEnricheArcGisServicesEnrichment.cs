/*
 * Extends the hosted-service context menu entry: each preconfigured ArcGIS Online service is
 * handed, with the tree node, the selection and the entry, to ServiceElementService.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	/// <summary>
	/// Adds one context menu entry per preconfigured ArcGIS Online service, only for the hosted ArcGIS
	/// service element.
	/// </summary>
	public partial class ContextMenuEnricheArcGisServices
	{
		public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems,
			ContextMenuElement element, NewItemCommandParameter parameter)
		{
			// A null parameter or any other element name leaves the menu unchanged; the comparison
			// is ordinal and case-sensitive.
			if (!string.Equals(parameter?.ElementName,
				BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE)) return;
			ArcGisOnlineHostedServiceInformation.GetPreconfiguredArcGisOnlineServices().ForEach(service => {
				// A new ServiceElementService is created for each service.
				new ServiceElementService().AddServiceToContextMenuElement(treeModelElement, allSelectedItems, service, element);
			});
		}
	}
}
