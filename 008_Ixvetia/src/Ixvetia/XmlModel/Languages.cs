namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Texts and XML tokens of the XML model and the new-project service. Texts passed to
    /// LocaliseString are their localisation keys.
    /// </summary>
    internal static class Languages
    {
        /// <summary>Opening and closing pieces of an empty root tag, and the end of a missing-element message.</summary>
        internal const string Search_XMLTag_ = "<";
        internal const string Search_XMLTag = " />";
        internal const string Search_XMLTag_End_is_not_Available = "> is not available.";

        /// <summary>Step separator of an XPath and of a URL path.</summary>
        internal const string FilterChar = "/";

        /// <summary>Separator of a prefixed (qualified) XML name.</summary>
        internal const string FilterChar_002 = ":";

        /// <summary>Every child element of the context node.</summary>
        internal const string ChildElement = "*";

        /// <summary>A child of the filter list by name, then the project-info attribute tests; SingleQuote closes the value.</summary>
        internal const string FilterElement_StartsWith_Text = "./";
        internal const string FilterElement_StartsWith_AttributeRefProjectInfo = "[@ref-project-info='";
        internal const string FilterElement_StartsWith_AttributeProjectInfoProjectId = "[@project-id='";
        internal const string SingleQuote = "']";

        internal const string Attribute_XmlnsXsi = "xmlns:xsi";
        internal static readonly string Attribute_XsiNoNamespaceSchemaLocation = Bralemex.BralemexSchemaConstants.ATTRIBUTE_NONAMESPACESCHEMALOCATION;
        internal const string Namespace_XmlSchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>Project type and default desktop client written on a new project's root.</summary>
        internal const string Catalog_WebOffice = "WebOffice";
        internal const string DesktopClient = "ArcGIS Pro";

        /// <summary>Discrete Web Mercator scales, largest first.</summary>
        internal const string Map_Scales_000_000_590_004_621 = "591657528,295828764,147914382,73957191,36978595,18489298,9244649,4622324,2311162,1155581,577791,288895,144448,72224,36112,18056,9028,4514,2257,1128";

        internal const string Resource_PrintingServer_Title_Defaultvalue = "Print service";

        internal const string Framework_XML_XSDSchemaNotFound = "The XSD schema was not found.";

        internal const string Exception_Framework_XML_TimeOut = "The XML model was not built in time.";

        internal static class Ixvetia
        {
            /// <summary>The one-character prefix that generated ids start with.</summary>
            internal const string String0_29_OtherElement = XmlModel.String19_26_Id;

            /// <summary>{0} the prefix, {1} the number of a generated id.</summary>
            internal const string String3_8_IxvetiaParameter = "{0}{1}";
        }

        internal static class XmlModel
        {
            internal const string String1_12_GeneralErrorMessage = "The document could not be loaded.";
            internal const string String2_4_CannotFindSchemaNode = "No schema node found for {0}.";
            internal const string String3_17_Counting = "{0}: the document refers to no schema.";
            internal const string String4_9_Counting = "{0}: the document refers to more than one schema.";
            internal const string String5_11_Schema = "{0}: the schema has no root element.";
            internal const string String6_34_Schema = "{0} does not match its schema: {1} ({2}, line {3}).";
            internal const string String7_7_IncorrectFile = "String7_7_IncorrectFile";
            internal const string String8_16_DoesNotExistOrIsNotAvalidFile = "{0}: {1}";
            internal const string String9_7_NoSchema = "String9_7_NoSchema";
            internal const string String10_10_IncorrectFileFormat = "String10_10_IncorrectFileFormat";
            internal const string String12_7_NoNamespace = "{0}: a namespace prefix is not declared.";
            internal const string String13_4_ElementNameNull = "{0}: the element name is empty.";
            internal const string String14_4_ParentNull = "{0}: the parent element is missing.";
            internal const string String15_4_CoresponedNotFound = "{0}: the schema has no element {1}.";
            internal const string String16_4_CannotAdd = "{0}: the element cannot be added here.";
            internal const string String18_4_ElementNameNull = "{0}: the element name is empty.";
            /// <summary>Prefix of generated ids (an xs:ID must not start with a digit).</summary>
            internal const string String19_26_Id = "_";
            internal const string String24_4_CannotCreateClone = "The element {0} cannot be cloned.";
            internal const string String25_4_XmlElement = "{0}: the element is missing.";
            internal const string String26_4_CannotRemovedElement = "{0}: the element {1} cannot be removed.";
            internal const string String27_4_InvalidSchemaParameter = "{0}: the schema does not allow {1}.";
            internal const string String28_4_CannotFindSchemaNode = "No schema node found for {0}.";
            internal const string String29_7_InvalidData = "String29_7_InvalidData";
            internal const string String31_4_NoPermissions = "No permission to write ";
            internal const string String122_4_TargetReference = "A key reference has no target.";
        }
    }
}
