/*
 * Adapts a System.Xml.Schema attribute declaration to the attribute model. The name, default
 * value, fixed value, annotations and type name are read from the wrapped XmlSchemaAttribute on
 * each call, and the owning element and simple type are kept by the base class.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.ObjectModel;
    using System.Xml.Schema;
    using SimpleType;

    internal class AttributeNode : AttributeNodeBase
    {
        private readonly XmlSchemaAttribute _attribute;

        internal AttributeNode(SchemaElementNode element, XmlSchemaAttribute attribute, SchemaSimpleType type) : base(
            element, type)
        {
            _attribute = attribute;
        }

        /// <summary>
        /// Maps the schema use onto the model enum; XmlSchemaUse.None, or any other value, gives
        /// AttributeUse.None.
        /// </summary>
        public override AttributeUse Use
        {
            get
            {
                if (_attribute.Use == XmlSchemaUse.Optional) return AttributeUse.Optional;
                if (_attribute.Use == XmlSchemaUse.Required) return AttributeUse.Required;
                if (_attribute.Use == XmlSchemaUse.Prohibited) return AttributeUse.Prohibited;
                return AttributeUse.None;
            }
        }

        internal XmlSchemaAttribute Attribute
        {
            get { return _attribute; }
        }

        public override string GetName()
        {
            return _attribute.Name;
        }

        public override string GetDefaultValue()
        {
            return _attribute.DefaultValue;
        }

        public override string GetFixedValue()
        {
            return _attribute.FixedValue;
        }

        public override Collection<AnnotationNode> GetAnnotations()
        {
            return XsdModel.XsdModel.GetAnnotationElements(_attribute.Annotation);
        }

        /// <summary>
        /// Returns only the local part of the qualified type name, without its namespace; an
        /// attribute declared without a named type has an empty type name and gives the empty
        /// string.
        /// </summary>
        public override string GetAttributeType()
        {
            if (_attribute.SchemaTypeName.IsEmpty) return string.Empty;
            return _attribute.SchemaTypeName.Name;
        }
    }
}
