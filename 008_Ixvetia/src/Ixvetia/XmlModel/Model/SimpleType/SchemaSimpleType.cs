namespace Ixvetia.XmlModel.Model.SimpleType
{
    /// <summary>
    /// Holds one restriction. It stays null with the parameterless constructor, and
    /// AttributeNodeBase then accepts any string.
    /// </summary>
    public class SchemaSimpleType
    {
        private SchemaRestrictionBase _simpleTypeRestrictionValue;

        public SchemaRestrictionBase Restriction
        {
            get { return _simpleTypeRestrictionValue; }
            set { _simpleTypeRestrictionValue = value; }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SchemaSimpleType" /> class.
        /// </summary>
        /// <param name="restriction">The restriction value.</param>
        public SchemaSimpleType(SchemaRestrictionBase restriction)
        {
            Restriction = restriction;
        }

        public SchemaSimpleType()
        {
        }
    }
}
