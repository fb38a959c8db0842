/*
 * Adds an entry that sends the selected map items to repmodel when every selected item sits
 * directly under a map collection. The command is always enabled. Running it publishes an
 * AddMapToRepmodel event whose handler receives the selected elements as check targets.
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

    /// <summary>
    /// Provides the context menu to add a map to repmodel.
    /// </summary>
    public class ContextMenuAddToRepmodel : IContextMenuAction
    {
        public void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems)
        {
                // All returns true for an empty selection, so the entry also appears then. A null
                // item or parent yields a null name for IsMapCollection.
                if (allSelectedItems.All(e => BralemexSchemaElementService.IsMapCollection(e?.ParentElement?.Element?.Name)))
                {
                        // This null entry is a placeholder ahead of the command, and the enricher
                        // skips it.
                        contextItems.Add(null);
                    contextItems.Add(new ContextMenuElement()
                    {
                        Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_ADD_TO_REPMODEL"),
                        Parameter = null,
                        ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_ADD_TO_REPMODEL"),
                        Command = new DelegatedCommand(
                            t => true
                            , o =>
                            {
                                // The target list is built lazily through the lambda. It reads
                                // allSelectedItems when the handler invokes it, not when the event
                                // is published. The publish task is not awaited, so the command
                                // completes immediately.
                                service.EventAggregator.PublishOnCurrentThreadAsync(new Event<BaseCheckElementHandler>(new CheckElementHandlerSelectMapViews(() => allSelectedItems.Select(i => new CheckElementServiceTargetElement(i.Element)).ToList(), null), EventType.AddMapToRepmodel, element.ProjectConfig));
                                return Task.FromResult(0);
                            })
                    });
                }
            }
        }
}
