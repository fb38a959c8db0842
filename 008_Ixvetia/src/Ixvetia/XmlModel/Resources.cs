namespace Ixvetia.XmlModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Texts and tokens of the schema node model, looked up by key or by name.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "ERROR", "{0}: nicht unterstuetzter Schemaknoten {1}" },
            { "SchemaNode", "SchemaNode" },
            { "SchemaSequenceNode", "SchemaSequenceNode " },
            { "XSD_ERROR_SEQ_TOPARENT", "Die Schemasequenz hat einen leeren ersten Kindknoten." },
            { "COMMA", ", " },
            { "SPACE_BRACKET_OPEN", " (" },
            { "BRACKET_CLOSE", ")" },
            { "TRUE", "true" },
            { "FALSE", "false" },
        };

        internal static string Comma => GetResource("COMMA");

        /// <summary>{0} the restriction type, {1} the facet type.</summary>
        internal static string SchemaStringRestriction_Init_InvalidFacet => "{0}: die Facette {1} wird nicht unterstuetzt.";

        /// <summary>{0} the restriction type, {1} the string, {2} the enumerations, {3} the patterns.</summary>
        internal static string SchemaStringRestriction_CanProduceString_PatternAndEnumsFilled => "{0}: fuer {1} sind Aufzaehlung ({2}) und Muster ({3}) zugleich gesetzt.";

        /// <summary>
        /// Returns the text stored under the key, or the key itself when none is stored.
        /// </summary>
        internal static string GetResource(string key)
        {
            return texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
