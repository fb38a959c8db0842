/*
 * Adds two sub-entries to a context-menu element when BralemexSchemaElementService reports the
 * requested element name as external-app parameterized; otherwise the menu is unchanged. Both
 * entries come from CreateElementContextMenu with the same tree element, profile and project
 * configuration, the first with isSeperated true and the second with false.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	public partial class ContextMenuEnricherExternalApp : IContextMenuEnricher
	{
		public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems,
			ContextMenuElement element, NewItemCommandParameter parameter)
		{
			if (BralemexSchemaElementService.IsElementExternalAppParameterized(parameter?.ElementName)) {
				element.SubContextMenuElements.Add(CreateElementContextMenu(treeModelElement.ConfigurationProfile, treeModelElement, element,
					parameter, treeModelElement?.ProjectConfig, isSeperated: true));
				element.SubContextMenuElements.Add(CreateElementContextMenu(treeModelElement.ConfigurationProfile, treeModelElement, element,
					parameter, treeModelElement?.ProjectConfig, isSeperated: false));
			}
		}
	}
}
