/*
 * Holds the XML Schema attribute use values, plus None for no value.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    public enum AttributeUse
    {
        Required,
        Optional,
        Prohibited,
        None
    }
}
