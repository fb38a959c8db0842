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

        /// <summary>Attribute that names an edit tool action, its XPath and the 'assign' action the 109 transformer removes.</summary>
        internal static readonly string ATTRIBUTE_NAME = Bralemex.BralemexSchemaConstants.ATTRIBUTE_NAME;
        internal const string EDIT_TOOL_ACTIONS_XPATH = "//tool-edit//action";
        internal const string EDIT_TOOL_ACTIONS_ASSIGN = "assign";

        /// <summary>Descendant search that tool and service element names are appended to.</summary>
        internal const string SEARCH_TOOLS_XPATH = "//";

        internal const string NEW_GP_SERVICE_DEFAULT_NAME = Languages.Resource_PrintingServer_Title_Defaultvalue;

        internal const string Label_jdbc = "Label_jdbc";

        /// <summary>{0} the service type.</summary>
        internal const string XML_SCHEMA_CHANGED_PAGE_REFRESH_ERROR = "{0}: the projects do not use the same schema.";

        /// <summary>{0} the service type.</summary>
        internal const string TOP_LEVEL_ELEMENT_NAMES_MUST_BE_THE_SAME = "{0}: the root elements of the projects differ.";

        internal const string UNABLE_TO_OPEN_X_PROJECTS = "UNABLE_TO_OPEN_X_PROJECTS";

        internal const string IXVETIA_PROJECT_PDF_EXPORT_ADDED_ON_OPEN = "IXVETIA_PROJECT_PDF_EXPORT_ADDED_ON_OPEN";
        internal const string IXVETIA_PROJECT_MAPC_ADDED_ON_OPEN = "IXVETIA_PROJECT_MAPC_ADDED_ON_OPEN";
        internal const string IXVETIA_PROJECT_GP_UPDATE = "IXVETIA_PROJECT_GP_UPDATE";
        internal const string CONFIGURATION_TRANSFORM_MESSAGE_DELETE_EDIT_ACTION_ASSIGN = "CONFIGURATION_TRANSFORM_MESSAGE_DELETE_EDIT_ACTION_ASSIGN";
        internal const string CONFIGURATION_TRANSFORM_BACKUP_MESSAGE_DELETE_EDIT_ACTION_ASSIGN = "CONFIGURATION_TRANSFORM_BACKUP_MESSAGE_DELETE_EDIT_ACTION_ASSIGN";

        /// <summary>
        /// Returns the text stored under the key, or the key itself when none is stored.
        /// </summary>
        internal static string GetResource(string key)
        {
            return texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
