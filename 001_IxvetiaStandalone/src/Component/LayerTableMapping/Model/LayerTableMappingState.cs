/*
 * Two mapping states for an entry: MAPPED (0) or NOTMAPPED (1).
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.LayerTableMapping.Model
{
  using System.ComponentModel;


  public enum LayerTableMappingState
  {
    MAPPED,

    NOTMAPPED,
  }
}
