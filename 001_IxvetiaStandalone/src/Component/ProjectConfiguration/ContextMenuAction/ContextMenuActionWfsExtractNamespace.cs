/*
 * Offers an entry for extracting namespaces on WFS service elements. It reads the namespaces from
 * a matching Esri map connection and adds each one to the project configuration. The command is
 * enabled only when at most one item is selected and an error-free connection's MapNormalisedUrl
 * equals the element's normalised URL, ignoring case. When run, it adds each reported namespace
 * and publishes a change event for every one that was added. It shows one notification per
 * namespace, and an error notification when no connection or no namespaces are found.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared.Command;
    using Ixvetia.Shared.ContextMenu;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
    using Ixvetia.Standalone.Shared.Event;
    using Ixvetia.XmlModel.Bralemex.Service;

    public class ContextMenuActionWfsExtractNamespace : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
                // Elements that are not WFS service elements leave contextItems unchanged. The
                // null-conditional passes null when element itself is null.
                if (!new BralemexSchemaWfsService().IsWfsServiceElement(element?.Element))
                {
                    return;
                }

                // ContextMenuElementEnricher.EnrichContextMenuElement returns early on null
                // entries, so this placeholder passes through enrichment untouched.
                contextItems.Add(null);
                // The can-execute lambda recomputes the normalised URL against a fresh thread-safe
                // copy of the connections on each evaluation. The enabled state therefore follows
                // connections that appear or lose their error later.
                contextItems.Add(new ContextMenuElement()
                {
                        Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_EXTRACT_NAMESPACE"),
                        Parameter = null,
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_EXTRACT_NAMESPACE"),
                        Command = new DelegatedCommand(
                                t => allSelectedItems.Count <= 1 && esriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.Any(ec => !ec.HasError && ec.MapNormalisedUrl.Equals(new BralemexSchemaWfsService().GetNormalisedUrl(element?.SchemaElement, element?.Element, true), System.StringComparison.InvariantCultureIgnoreCase))
                                , o =>
                                {
                                    // This takes the first connection whose URL matches and does
                                    // not apply the HasError filter used by the enable check.
                                    var esriConnectorProjectConnectionServiceMapping = esriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapNormalisedUrl.Equals(new BralemexSchemaWfsService().GetNormalisedUrl(element?.SchemaElement, element?.Element, true), System.StringComparison.InvariantCultureIgnoreCase));
                                    if (esriConnectorProjectConnectionServiceMapping != null)
                                    {
                                        var getMapResponse = esriConnectorProjectConnectionServiceMapping.Map;
                                        // A null or empty namespace array stops here with an
                                        // error, and nothing is added to the configuration.
                                        if (getMapResponse.Namespaces == null || getMapResponse.Namespaces.Length == 0)
                                        {
                                            element.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, "Namespace could not be queried. This should never happen");
                                            return Task.FromResult(0);
                                        }

                                        // Each namespace is handled on its own, so one run can
                                        // produce a mix of info and warning notifications, one per
                                        // namespace.
                                        foreach (var @ns in getMapResponse.Namespaces)
                                        {
                                            // A null return is reported with the _EXISTING warning
                                            // text, while a non-null result counts as a new
                                            // addition.
                                            var xmlElement = new BralemexSchemaWfsService().AddXmlNamespace(element.ProjectConfig, @ns);
                                            if (xmlElement != null)
                                            {
                                                // The change event names the parent of the returned
                                                // XML element, that is, the node that received the
                                                // namespace.
                                                EventHelper.PublishElementChanged(xmlElement.Parent, element.ProjectConfig, element.EventAggregator);
                                                element.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_EXTRACT_NAMESPACE_SUCCESS"), @ns));
                                            }
                                            else
                                            {
                                                element.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_EXTRACT_NAMESPACE_EXISTING"), @ns));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when no connection URL matches, for example
                                        // after the connection list changed between the enable
                                        // check and execution.
                                        element.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, "No connection to map. This should never happen");
                                    }
                                    // Work runs synchronously, so a completed task is returned.
                                    return Task.FromResult(0);
                                })
                });
            }
        }
}
