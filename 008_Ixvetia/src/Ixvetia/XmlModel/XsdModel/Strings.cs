/*
 * Keeps the log and exception texts of the XSD schema model as composite format strings, together
 * with the local names of XSD types and XPath patterns that query an XSD document for appinfo
 * annotations of a named element. Every member is a const string, so the class holds no state and
 * needs no order of calls.
 */
namespace Ixvetia.XmlModel.XsdModel
{
    /// <summary>
    /// Log and exception texts of XsdModel, and the XSD type names and XPaths it compares with.
    /// </summary>
    internal static class Strings
    {
        internal const string xsdModel_xsdModel_schema_argument_darf_nicht_null_sein = "xsdModel: das Argument schema darf nicht null sein.";
        internal const string xsdModel_xsdModel_schema_argument_null = "xsdModel: das Argument schema ist null.";
        /// <summary>
        /// Takes one argument, the schema; formatting it with a schema named a.xsd gives 'xsdModel
        /// noch nicht gecached: Schema a.xsd'.
        /// </summary>
        internal const string xsdModel_xsdModel_noch_nicht_gecached__schema0 = "xsdModel noch nicht gecached: Schema {0}";
        internal const string xsdModel_xsdModel_noch_nicht_gecached_uri__null = "xsdModel noch nicht gecached: Uri ist null";
        internal const string xsdModel_Start_cs_Schema_Load__0_ = "Start Schema Load: {0}";
        internal const string xsdModel_null_Content_in_XmlSchemaComplexType = "{0}: null Content in XmlSchemaComplexType {1}";
        /// <summary>
        /// Has the same text and placeholders as the constant above, so either can be passed to the
        /// same formatting call.
        /// </summary>
        internal const string xsdModel_null_Content_in_XmlSchemaComplexType__0_ = "{0}: null Content in XmlSchemaComplexType {1}";
        /// <summary>
        /// Takes four arguments, {0} to {3}; formatting it with fewer throws a FormatException.
        /// </summary>
        internal const string xsdModel_CreateNewSchemaModel_in__0_fehlt_OrRelation_fuerdie_XML_Dar_kein_Basisknoten_exitiert_muss_ein_OrRelation_existieren_Die_komplette_Schemastruktur_mit_Basisknoten_1_Kindknoten_2_3 = "CreateNewSchemaModel in {0}: es fehlt eine OrRelation fuer die XML-Darstellung; da kein Basisknoten existiert, muss eine OrRelation existieren. Die komplette Schemastruktur mit Basisknoten {1}, Kindknoten {2}, {3}";
        internal const string xsdModel_Konnte_XmlSchemaObject__0__nicht_verarbeiten__1_ = "{0}: konnte XmlSchemaObject {1} nicht verarbeiten";
        internal const string xsdModel_AddAnnotation0__SchemaMultiplierNode_ist_kein_SchemaElementNode__1_ = "AddAnnotation {0}: SchemaMultiplierNode ist kein SchemaElementNode ({1})";
        internal const string xsdModel_Keine_Behandlung_vorhanden_fuer_atomare_Knoten___0__Schema_Objekt__1__childModel__0__3 = "{0}: keine Behandlung vorhanden fuer atomare Knoten, childModel {1}";
        internal const string xsdModel_0__BaseTypeName__1__in_XmlSchemaSimpleTypeRestriction_wird_nicht_unterstuetzt_ = "BaseTypeName {0} in {1} (XmlSchemaSimpleTypeRestriction) wird nicht unterstuetzt";
        internal const string xsdModel_FEHLER_0_schemaObject__1__nicht_verarbeitet_ = "FEHLER {0}: schemaObject {1} nicht verarbeitet";
        internal const string xsdModel_ReferenceAttribute_0____1__kann_nicht_ermittelt_werden__1_ = "{0}: ReferenceAttribute {1} kann nicht ermittelt werden";
        internal const string xsdModule_AnnotatedElementNode_0__Type_1__nicht_verarbeitet_ = "{0}: AnnotatedElementNode vom Typ {1} nicht verarbeitet";
        internal const string xsdModel_Typename_0__nicht_aufloesbar__Schema_Object_Content_ist_null_ = "{0}: Typename {1} nicht aufloesbar, Schema Object Content ist null";
        internal const string xsdModel_schemaObject_basetype__0__darf_nicht_ungleich__1__sein_f_Name__2__ = "{0}: schemaObject basetype {1} wird nicht unterstuetzt (Name {2})";
        /// <summary>
        /// The placeholders appear in the order {0}, {2}, {1}, so the third argument is printed
        /// before the second, and formatting with fewer than three arguments throws a
        /// FormatException.
        /// </summary>
        internal const string xsdModel_XmlSchemaSimpleType___0___enth_lt_SchemaType__1_ = "{0}: XmlSchemaSimpleType {2} enthaelt SchemaType {1}";
        internal const string xsdModel_Element__0__des_XmlSchemaAnnotation_nicht_zugeordnet = "Element {0} der XmlSchemaAnnotation nicht zugeordnet";
        /// <summary>
        /// Takes one argument, the element name; its text requires exactly one of the appinfo
        /// annotations with source name or value, which are the ones the two XPaths at the end
        /// select.
        /// </summary>
        internal const string xsdModel_XPath_Named_suchindermenge_or_value_suchindermenge_darf_nicht_nicht_leer_sein_ = "Element {0}: genau eine der Annotationen name oder value muss vorhanden sein";
        internal const string xsdModel_null = "null";

        // XSD names compared with XmlQualifiedName.Name (the local name, without prefix)
        internal const string xsdModel_xsd_string = "string";
        internal const string xsdModel_xsd_long = "long";
        internal const string xsdModel_xsd_int = "int";

        /// <summary>
        /// Base type of the element restrictions that carry a name/value annotation (the first
        /// branch of the simple-type restriction handling).
        /// </summary>
        internal const string xsdModel_xmlSchemaSimpleTypeRestriction_xsd_string = "normalizedString";
        /// <summary>
        /// This is the prefix written in the XPaths below. An XPath engine resolves it only when a
        /// namespace manager binds it to the namespace on the next line; otherwise the query fails
        /// on an undefined prefix.
        /// </summary>
        internal const string xsdModel_xsd_prefix = "xsd";
        internal const string xsdModel_xmlSchemaSimpleTypeRestriction_xsd_string_namespace = "http://www.w3.org/2001/XMLSchema";
        /// <summary>
        /// Format with the element name: for the name layer, the path selects each xsd:appinfo
        /// whose source attribute is 'name', at any depth below every xsd:element whose name
        /// attribute is layer.
        /// </summary>
        internal const string xsdModel_XPath_CommentMayBeCard_hasName__0 = "//xsd:element[@name='{0}']//xsd:appinfo[@source='name']";
        /// <summary>
        /// Runs the same search as the line above, but for appinfo with source 'value'.
        /// </summary>
        internal const string xsdModel_XPath_CommentMayBeCard_hasValue__0 = "//xsd:element[@name='{0}']//xsd:appinfo[@source='value']";
    }
}
