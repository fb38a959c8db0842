/*
 * String restriction whose enumeration values get the two boolean resource strings added once the
 * base constructor has run.
 */
namespace Ixvetia.XmlModel.Model.SimpleType
{
    using System.Xml.Schema;

    public class SchemaRestrictionStringBoolean : SchemaRestrictionString
    {
        #region [CONSTRUCTOR]

        public SchemaRestrictionStringBoolean(
            XmlSchemaSimpleTypeRestriction stringBasedRestriction,
            XmlSchemaAnnotation xmlSchemaAnnotation)
            : base(stringBasedRestriction, xmlSchemaAnnotation)
        {
            this.StringEnums.Add(Resources.GetResource("TRUE"));
            this.StringEnums.Add(Resources.GetResource("FALSE"));
        }

        #endregion
    }
}
