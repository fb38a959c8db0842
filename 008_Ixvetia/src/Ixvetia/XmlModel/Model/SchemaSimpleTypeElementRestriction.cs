/*
 * Classifies a simple-type element's restriction as integer, long, string, restricted string or
 * none.
 */
namespace Ixvetia.XmlModel.Model
{
    public enum SchemaSimpleTypeElementRestriction
    {
        None,
        Integer,
        String,
        Long,
        StringWithRestriction,
    }
}
