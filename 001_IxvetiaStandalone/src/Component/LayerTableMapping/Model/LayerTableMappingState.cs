using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.LayerTableMapping.Model
{
  using System.ComponentModel;

  using Ixvetia.Standalone.Shared.Helper;

  /// <summary>
  /// Whether a layer-table row has been mapped.
  /// </summary>
  public enum LayerTableMappingState
  {
    MAPPED,

    NOTMAPPED,
  }
}
