/*
 * Builds one of two context menu choices for adding an element: the schema adds it with its
 * sub-elements and resources, then its key set is forced to the chosen kind, and the node is
 * refreshed and the document validated.
 */
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	public partial class ContextMenuEnricherExternalApp
	{
		/// <summary>
		/// An entry that adds the parameterized external app at the position of the "add" entry, with its
		/// keys separated (isSeperated) or concatenated.
		/// </summary>
		private ContextMenuElement CreateElementContextMenu(ConfigurationProfile configurationProfile, XmlTreeModelElement treeModelElement,
			ContextMenuElement element, NewItemCommandParameter parameter, IProjectConfiguration projectConfiguration, bool isSeperated)
		{
			// keySetName is the kind to keep and otherKeySetName the kind to strip; isSeperated
			// swaps them.
			string keySetName = isSeperated ? BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED : BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED;
			string otherKeySetName = isSeperated ? BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED : BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED;
			// CanExecute follows the original entry's command and is always true when that entry
			// has none.
			return new ContextMenuElement
			{
				Text = GlobalisationHelper.LocaliseString(isSeperated ? "INTEGRATION_WIZARD_KEYCONFIGURATION_SEPARATED" : "INTEGRATION_WIZARD_KEYCONFIGURATION_CONCATENATED"),
				ToolTip = element.ToolTip,
				Parameter = new NewItemCommandParameter(parameter.ElementName, parameter.Position),
				Command = new DelegatedCommand(o => element.Command == null || element.Command.CanExecute(element.Parameter),
					o =>
					{
						var added = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel,
							parameter.ElementName, treeModelElement.Element, parameter.Position, true, projectConfiguration.ProjectconfigurationType);
						// Nothing was added, so no key set is adjusted and no refresh happens.
						if (added == null)
						{
							return Task.FromResult(0);
						}
						// The opposite kind goes first, so a separated choice never keeps a
						// concatenated key set the schema may have created.
						added.RemoveChilden(otherKeySetName);
						// Adds the chosen kind at the end only when missing, so an existing one is
						// not duplicated.
						if (!added.HasChildByName(keySetName))
						{
							added.AddChildElementToEnd(keySetName);
						}
						// Refresh and validation are not awaited; the command completes at once.
						_ = treeModelElement.RefreshElementAndValidateDocumentAsync(false, true);
						return Task.FromResult(0);
					})
			};
		}
	}
}
