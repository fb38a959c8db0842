/*
 * Models a string restriction built from enumeration and pattern facets and decides whether a
 * given string satisfies it. At construction each facet goes into either the enumeration list or
 * the pattern list, and annotations are read from the stored schema annotation on each access.
 * CanProduceString accepts any string when both lists are empty and throws when both are filled.
 */
using System.Text.RegularExpressions;

namespace Ixvetia.XmlModel.Model.SimpleType
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Xml.Schema;
    using Helper;
    using Properties;
    using Shared.Exceptions;
    using XsdModel;

    public class SchemaRestrictionString : SchemaRestrictionBase
    {
        private readonly Collection<string>    _patterns    = new Collection<string>();
        private readonly Collection<string>    _stringEnums = new Collection<string>();
        private          XmlSchemaAnnotation   _annotation;

        public SchemaRestrictionString()
        {
        }

        public SchemaRestrictionString(string pattern)
        {
            Patterns.Add(pattern);
        }

        public SchemaRestrictionString(XmlSchemaSimpleTypeRestriction stringBasedRestriction,
            XmlSchemaAnnotation xmlSchemaAnnotation)
        {
            _annotation = xmlSchemaAnnotation;
            // Any facet other than an enumeration or a pattern, such as a length or whitespace
            // facet, makes the constructor throw, so only these two facet kinds are modelled.
            foreach (var facetObj in stringBasedRestriction.Facets)
            {
                var xmlSchemaFacet = (XmlSchemaFacet) facetObj;

                if (xmlSchemaFacet is XmlSchemaEnumerationFacet)
                {
                    var enumerationFacet = (XmlSchemaEnumerationFacet) xmlSchemaFacet;
                    var enumValue        = enumerationFacet.Value.ToString();
                    StringEnums.Add(enumValue);
                }
                else if (xmlSchemaFacet is XmlSchemaPatternFacet)
                {
                    var patternFacet = (XmlSchemaPatternFacet) xmlSchemaFacet;
                    var patternValue = patternFacet.Value.ToString();
                    Patterns.Add(patternValue);
                }
                else
                {
                    throw new Shared.Exceptions.XmlSchemaException(string.Format(Resources.SchemaStringRestriction_Init_InvalidFacet,
                        GetType(), xmlSchemaFacet.GetType()));
                }
            }
        }

        public override Collection<AnnotationNode> Annotations
        {
            get { return XsdModel.GetAnnotationElements(_annotation); }
        }

        public Collection<string> StringEnums
        {
            get { return _stringEnums; }
        }

        public Collection<string> Patterns
        {
            get { return _patterns; }
        }

        public bool IsPatternString()
        {
            return _patterns.Count > 0;
        }

        public bool IsEnumString()
        {
            return _stringEnums.Count > 0;
        }

        [Pure]
        public override bool CanProduceString(string producingString)
        {
            // Having both enumeration values and patterns is treated as an invalid state and
            // throws, with both sets listed in the message.
            if (IsPatternString() && IsEnumString())
                throw new Shared.Exceptions.XmlSchemaException(string.Format(Resources
                    .SchemaStringRestriction_CanProduceString_PatternAndEnumsFilled, GetType(), producingString,
                    string.Join(Resources.Comma, _stringEnums), string.Join(Resources.Comma, _patterns)));
            // Enumeration matching is an exact, case-sensitive comparison, so with the values a
            // and b the string A is rejected.
            if (IsEnumString())
                return _stringEnums.Count(d => d.Equals(producingString)) > 0;
            // Each pattern is wrapped as ^(?:pattern)\z, so it must match the whole string with no
            // trailing newline; the string passes if any pattern matches, so [0-9]+ accepts 12 but
            // rejects 12a.
            if (IsPatternString())
                return _patterns.Count(d =>
                {
                    // see https://www.w3.org/TR/xmlschema11-1/#rf-pattern

                    var match = Regex.Match(producingString, "^(?:" + d + @")\z");
                    // Only a match that covers the whole string counts.
                    return match.Success && match.Index == 0;
                }) > 0;
            return true;
        }
    }
}
