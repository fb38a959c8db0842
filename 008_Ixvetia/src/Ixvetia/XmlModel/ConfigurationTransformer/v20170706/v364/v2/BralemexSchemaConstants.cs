namespace Ixvetia.XmlModel.ConfigurationTransformer.v20170706.v364.v2
{
    /// <summary>
    /// Paths of the schema before the 109 label settings: the toc and grid elements that hold the
    /// old use_fieldnames setting, and the layers and layer mappings it applies to.
    /// </summary>
    public class BralemexSchemaConstants
    {
        public static readonly string PATH_TO_TOC = "//toc";
        public static readonly string PATH_TO_TOOL_GID = "//grid";
        public static readonly string PATH_TO_TOC_AND_CHILDREN_ATTRIBUTE_USE_FIELDNAMES = "//layerlist/layer";
        public static readonly string PATH_TO_LAYERIDMAPPING_GRID_ATTRIBUTE_USE_FIELDNAMES = "//layerid-mapping";
    }
}
