/*
 * Seven attribute connection filter kinds, ranging from all layers to fields, table or none.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Model
{
  public enum AttributeConnectionFilterType
  {
    AllLayers,

    Layers,

    LayersWithoutAnnotationLayers,

    GroupLayers,

    Fields,

    Table,

    None,
  }
}
