/*
 * Contract for enriching a single ContextMenuElement, given its tree element, the full selection
 * and a NewItemCommandParameter.
 */
using System.Collections.Generic;

using Ixvetia.Shared.ContextMenu;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
  using Ixvetia.Shared;
  using Ixvetia.Standalone.Component.Project;
  using Ixvetia.Standalone.Component.Project.Model;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

  public interface IContextMenuEnricher
  {
    void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems, ContextMenuElement element,NewItemCommandParameter parameter);
  }
}
