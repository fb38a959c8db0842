/*
 * Contract for one context menu action: given the tree service, the clicked element, every
 * selected element and the connection manager, an implementation may add entries to the supplied
 * contextItems list.
 */
using System.Collections.Generic;

using Ixvetia.Shared.ContextMenu;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
  using Ixvetia.Shared;
  using Ixvetia.Standalone.Component.Project;
  using Ixvetia.Standalone.Component.Project.Model;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

  public interface IContextMenuAction
  {
    void AddToContextMenuListIfNecessary(XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IList<ContextMenuElement> contextItems);
  }
}
