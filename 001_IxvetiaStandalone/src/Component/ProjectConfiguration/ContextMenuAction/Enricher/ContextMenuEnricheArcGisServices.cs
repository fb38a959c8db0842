using Ixvetia.Shared.ContextMenu;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
  public partial class ContextMenuEnricheArcGisServices : IContextMenuEnricher
  {
  }
}
