/*
 * Builds the "add" entry of the project tree's context menu as a parent item with sub-items. The
 * create-new actions from ContextMenuActionsFactory come first. After them comes one item per
 * schema child that may go under the selected element, sorted by its localised display name. Each
 * child item carries a NewItemCommandParameter holding the child's name and its addable position,
 * or -1, and runs the element's ExecuteNewElement. GetContextMenuItemIcon supplies a 15x15 license
 * image for child names flagged for a license icon, and null otherwise.
 */
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.WoLicense;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Themes;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    /// <summary>
    /// Context menu for add element
    /// </summary>
    public class ContextMenuActionAdd : IContextMenuAction
    {
        /// <summary>
        /// Id given to the parent add item, so other code can find it among the menu entries.
        /// </summary>
        public static readonly string CONTEXTMENU_ADD_NEW_ELEMENT = "CONTEXTMENU_ADD_NEW_ELEMENT";

        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
            // Map from element name to insert position. It is read once, when the menu is built,
            // and every sub-item's parameter and can-execute check work on this same result.
            Dictionary<string, int> addablePositions = element.GetAddablePositionsAndRefreshHasElementNoMissingSubelements();

            // The parent item is disabled only when the feature flag is set and the element's
            // project configuration is a common-ground one. In every other case it is enabled.
            ContextMenuElement addContextMenu = new ContextMenuElement
            {
                Id = CONTEXTMENU_ADD_NEW_ELEMENT,
                Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_ADD"),
                ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_ADD"),

                IsElementEnabled = !FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 || !CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(element?.ProjectConfig)
            };

            // The factory's actions get the parent's sub-list as their target, so their entries
            // land ahead of the schema child entries added below.
            new ContextMenuActionsFactory().GetCreateNewContextMenuActions()
                .ForEach(a => { a.AddToContextMenuListIfNecessary(service, element, allSelectedItems, esriConnectorProjectConnectionManager,
                                                                  addContextMenu.SubContextMenuElements); });

            // Stays empty when the element has no schema element, so only the factory entries
            // appear under the add item.
            HashSet<SchemaElementNode> allNodes;

            // handling null
            if (element.SchemaElement == null)
            {
                allNodes = new HashSet<SchemaElementNode>();
            }
            else
            {
                // Takes the children the schema allows under this element's XML, drops names
                // listed in PossibleResourcesNames and the internal search element, and collects
                // them into a set.
                allNodes = element.ProjectConfig.BralemexSchema.GetAllowedPossibleChildren(element.Element, element.SchemaElement.PossibleChildren)
                                  .Select(t => t)
                                  .Where(e =>
                                      !element.PossibleResourcesNames.Contains(e.Name))
                                  .Where(e => !e.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_INTERNAL)).ToHashSet();
            }

            // Display name per node, computed once. Sorting and the item Text then use the same
            // string, and because the nodes come from a set, Add meets no duplicate key.
            Dictionary<SchemaElementNode, string> texts = new Dictionary<SchemaElementNode, string>();
            // GenerateNodeName gets both the UI language and the project language of the element's
            // configuration profile.
            allNodes.ToList().ForEach(t =>
            {
                texts.Add(t, element.ProjectConfig
                                            .BralemexSchema
                                            .GenerateNodeName(element.ProjectConfig, null, t, GlobalisationSettings.Instance.Language,
                                                              element.ConfigurationProfile.ProjectLanguage));
            });

            // Worked example: with addablePositions {"A": 3}, the item for A gets position 3 and
            // can execute while at most one item is selected. A node missing from the map gets -1,
            // and its command never executes.
            allNodes.OrderBy(t => texts[t]).ToList().ForEach(
                t => addContextMenu.SubContextMenuElements.Add(
                    new ContextMenuElement
                    {
                        ImageSource = GetContextMenuItemIcon(element, t.Name),
                        Text = texts[t],
                        Parameter = new NewItemCommandParameter(t.Name, addablePositions.Where(te => t.Name.Equals(te.Key)).Select(s => s.Value).DefaultIfEmpty(-1).FirstOrDefault()),
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_ADD"),
                        Command = new DelegatedCommand(e => addablePositions.Any(te => t.Name.Equals(te.Key)) && !(allSelectedItems.Count > 1),
                                                       element.ExecuteNewElement)
                    }));
            // The parent is added only after its sub-list is filled.
            contextItems.Add(addContextMenu);
        }

        /// <summary>
        /// Only render icons for elements that are visible in the navigation tree(e.g. don't show icons for compound elements)
        /// </summary>
        public ImageSource GetContextMenuItemIcon(XmlTreeModelElement element, string elementName)
        {
            // Names not flagged for a license icon get no image.
            if (BralemexSchemaElementService.IsShowLicenceIcon(elementName))
            {
                // First schema child of the element whose name matches exactly.
                SchemaElementNode childElement =
                    element.SchemaElement.ElementChildren.Where(c => c.Name.Equals(elementName)).FirstOrDefault();

                // If the name is not among the schema children, an error notification naming it is
                // shown and the item gets no icon.
                if (childElement == null)
                {
                    element.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error,
                                                                          $"{GetType()}.GetContextMenuItemIcon(): {string.Format(GlobalisationHelper.LocaliseString("XML_NO_SCHEMA_ELEMENT"), elementName)}");
                    return null;
                }

                // The license string read from the child's schema node is turned into a
                // LicenseIcon by the profile's license service.
                LicenseIcon icon = element.ConfigurationProfile
                                          .LicenseService
                                          .GetLicenseIconFromLicenseString(BralemexSchema.GetLicense(childElement));

                // Only Standard, Basic and Advanced map to an image. Any other value falls through
                // to the null below.
                switch (icon)
                {
                    case LicenseIcon.Standard:
                        return ResourceHelper.GetResourceImage("license_standard", 15, 15);
                    case LicenseIcon.Basic:
                        return ResourceHelper.GetResourceImage("license_basic", 15, 15);
                    case LicenseIcon.Advanced:
                        return ResourceHelper.GetResourceImage("license_advanced", 15, 15);
                }
            }

            return null;
        }
    }
}
