/*
 * Shared base for schema attribute models. Subclasses supply the name, use, default and fixed
 * values, type name and annotations. This class holds the owning element, an optional simple type
 * whose restriction checks values, key and unique links, and the generated-key flag. The
 * annotation queries keep only app-info entries and filter them by source and content.
 * AddKeyRestriction makes sure the simple type carries a key-reference restriction, and
 * CanProduceString then checks values against that restriction.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Shared.Helper;
    using SimpleType;
    using Bralemex;

    public abstract class AttributeNodeBase
    {
        private readonly Collection<string> _keys;

        private readonly List<UniqueNode> _uniques = new List<UniqueNode>();
        private          SchemaSimpleType _attributeSimpleType;
        private          SchemaElementNode _element;
        /// <summary>
        /// Null means no explicit setting, so IsGeneratedUniqueKeyId falls back to a rule based on
        /// the name.
        /// </summary>
        private          bool? _generatedKeyAttribute;

        protected AttributeNodeBase(SchemaElementNode element, SchemaSimpleType type)
        {
            _element = element;
            _attributeSimpleType = type;
            _keys = new Collection<string>();
        }

        public abstract AttributeUse Use { get; }

        public abstract string GetName();
        public abstract string GetDefaultValue();
        public abstract string GetFixedValue();
        public abstract string GetAttributeType();

        public abstract Collection<AnnotationNode> GetAnnotations();

        /// <summary>
        /// Any existing simple type whose restriction is not a key-reference restriction is
        /// replaced, so a pattern or enumeration restriction on the attribute is dropped; later
        /// calls reuse the same restriction and add each key reference in order.
        /// </summary>
        public void AddKeyRestriction(KeyRefNode keyRef)
        {
            if (_attributeSimpleType == null ||
                !(_attributeSimpleType.Restriction is SchemaRestrictionReferenceKeys))
                _attributeSimpleType =
                    new SchemaSimpleType(new SchemaRestrictionReferenceKeys());

            if (_attributeSimpleType.Restriction == null)
                _attributeSimpleType.Restriction = new SchemaRestrictionReferenceKeys();

            ((SchemaRestrictionReferenceKeys) Restriction).GetKeyReferences().Add(keyRef);
        }

        public SchemaRestrictionBase Restriction
        {
            get
            {
                if (_attributeSimpleType != null && _attributeSimpleType.Restriction != null)
                    return _attributeSimpleType.Restriction;
                return null;
            }
        }

        public bool CanProduceString(string productionString)
        {
            if (Restriction == null) return true;

            return Restriction.CanProduceString(productionString);
        }

        /// <summary>
        ///     Determines whether this element is an attribute which generates a key value
        ///     automatically (ID) eg. 123_33
        /// </summary>
        /// <returns>
        ///     <c>true</c> if [this attribute generates a key]; otherwise, <c>false</c>
        /// </returns>
        public bool IsGeneratedUniqueKeyId
        {
            get
            {

                if (!_generatedKeyAttribute.GetValueOrDefault())
                {
                    if (_generatedKeyAttribute != null && _generatedKeyAttribute == false)
                        return false;

                    return Shared.Configuration.IsKeyGeneratedByNameStartWithId &&
                        GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_ID_AUTO_GENERATED) && 
                        !BralemexSchemaConstants.ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS.ToList().Any(a => GetName().Equals(a));
                }

                return true;
            }
            set { _generatedKeyAttribute = value; }
        }

        public Collection<AnnotationNode> GetAnnotationsByType(AnnotationNode.AnnotationType type)
        {
            return GetAnnotations().Where(d => d.TypeOfAnnotation == type).ToCollection();
        }

        public SchemaElementNode SchemaElement
        {
            get { return _element; }
        }

        public Collection<string> Keys
        {
            get { return _keys; }
        }

        public List<UniqueNode> Uniques
        {
            get { return _uniques; }
        }

        /// <summary>
        /// True as soon as any unique constraint has been added to Uniques.
        /// </summary>
        public bool IsUnique
        {
            get { return !Uniques.IsEmpty(); }
        }

        /// <summary>
        /// Keeps only app-info annotations whose source equals the argument exactly and
        /// case-sensitively, and returns their content strings; a null or empty source argument
        /// never matches, because annotations with empty sources are skipped first.
        /// </summary>
        public Collection<string> GetAnnotationsBySource(string source)
        {
            return GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo)
                .Where(d => !string.IsNullOrEmpty(d.GetSource()) && d.GetSource().Equals(source))
                .Where(a => a.Content != null).Select(s => s.Content)
                .ToCollection();
        }

        public bool HasAnnotationsBySourceAndContent(string source, string content)
        {
            return GetAnnotationsBySourceAndContent(source, content).Count > 0;
        }

        public bool HasAnnotationsBySource(string source)
        {
            return GetAnnotationsBySource(source).Count > 0;
        }

        /// <summary>
        /// Returns one copy of the content string for each matching annotation, so the count equals
        /// the number of app-info annotations with this source and exactly this non-empty content.
        /// </summary>
        public Collection<string> GetAnnotationsBySourceAndContent(string source, string content)
        {
            return GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo)
                .Where(d => !string.IsNullOrEmpty(d.GetSource()) && d.GetSource().Equals(source))
                .Where(a => !string.IsNullOrEmpty(a.Content) && a.Content.Equals(content))
                .Select(s => s.Content)
                .ToCollection();
        }

        /// <summary>
        ///     Gets names of element root to this.
        /// </summary>
        /// <value>
        ///     The names root to this.
        /// </value>
        public List<string> NamesRootToThis
        {
            get { return ElementsRootToThis.Select(d => d.Name).ToList(); }
        }

        /// <summary>
        ///     Gets the element root to this.
        /// </summary>
        /// <value>
        ///     The element root to this.
        /// </value>
        public List<SchemaElementNode> ElementsRootToThis
        {
            // Walks the parent links up from the owning element and inserts each one at the front,
            // so for a chain root > order > item the list is [root, order, item]; with no owning
            // element the list is empty.
            get
            {
                var elements = new List<SchemaElementNode>();
                for (var tmpElement = _element; tmpElement != null; tmpElement = tmpElement.Parent)
                    elements.Insert(0, tmpElement);
                return elements;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", GetName(), Restriction);
        }
    }
}
