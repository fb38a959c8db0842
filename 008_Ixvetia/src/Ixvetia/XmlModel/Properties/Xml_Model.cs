namespace Ixvetia.XmlModel.Properties
{
    /// <summary>
    /// Validation texts, separators and the header of the validation CSV. Texts passed to
    /// LocaliseString are their localisation keys.
    /// </summary>
    internal static class Xml_Model
    {
        internal const string XML_ATTRIBUTE_SEPERATOR = " - ";
        internal const string ENTRY_SEPERATOR = ", ";
        internal const string COMA_SEPERATORL = ";";

        internal const string Validation_Err_Csv_Message = "Validation_Err_Csv_Message";
        internal const string Validation_Err_Csv_Category = "Validation_Err_Csv_Category";
        internal const string Validation_Err_Csv_Desc = "Validation_Err_Csv_Desc";
        internal const string Validation_Err_Csv_Element = "Validation_Err_Csv_Element";
        internal const string Validation_Error_Warning = "Validation_Error_Warning";
        internal const string Validation_Error_Error = "Validation_Error_Error";
        internal const string Validation_Err_Resource = "Validation_Err_Resource";
        internal const string Validation_Err_More_Resources = "Validation_Err_More_Resources";
        internal const string Validation_Err_Required_attr = "Validation_Err_Required_attr";
        internal const string Validation_Err_Missing_chil = "Validation_Err_Missing_chil";
        internal const string Validation_Err_Search_attr = "Validation_Err_Search_attr";
        internal const string Validation_Err_Key_Violation = "Validation_Err_Key_Violation";

        /// <summary>{0} the service type, {1} the element.</summary>
        internal const string Validation_Err_SchemaElemNotFound = "{0}: no schema element for {1}.";
        internal const string Validation_Err_ResourceFound = "A resource is missing in ";
        /// <summary>{0} the message.</summary>
        internal const string Validation_Err_OriginalMessageNotFound = "The schema message is not known: {0}";
        /// <summary>{0} the source type, {1} the message.</summary>
        internal const string Validation_Err_OriginalWrongFormatMessage = "The schema message of {0} has an unknown form: {1}";
        /// <summary>{0} the message, {1} the key.</summary>
        internal const string Validation_Err_Key_Violation_key = "{0} ({1})";
        /// <summary>{0} the element path, {1} the message.</summary>
        internal const string Validation_Err_Key_Violation_extended = "{0}: {1}";
    }
}
