namespace Ixvetia.XmlModel
{
    using System.Globalization;

    /// <summary>
    /// Texts, words and XPath formats of the schema services in the current culture.
    /// </summary>
    internal class Locale
    {
        private static readonly Locale current = new Locale();

        internal static Locale Current() => current;

        /// <summary>Two-letter language of the current UI culture, written on resources without a locale.</summary>
        internal string CultureName => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        internal string WordNone => "None";
        internal string WordLayer => "Layer";
        internal string WordTable => "Table";
        internal string WordNewEntry => "new";
        internal string WordFeatureLayer => "(Feature layer ";

        /// <summary>Prefix of generated layer mapping ids.</summary>
        internal string WordLayerID => "layer";

        /// <summary>Localisation keys.</summary>
        internal string WordRefLocale => "WordRefLocale";
        internal string MetainformationWordGeneratedName => "MetainformationWordGeneratedName";

        /// <summary>{0} the path of the internal element.</summary>
        internal string MetaDataExportPatternXpathTwoPlaceholders => "{0}";

        /// <summary>{0} the tool button element, {1} its tool reference attribute, {2} the tool id.</summary>
        internal string XpathSelectToolButtonsAttributeEltqAttributeFieldRemove => "//{0}[@{1}='{2}']";

        /// <summary>{0} the layer id list, {1} its mapping element, {2} the map service reference attribute, {3} the map service id.</summary>
        internal string ExceptionXmlIsNotDocumentElementFormatExplanation => "//{0}/{1}[@{2}='{3}']";

        internal string ExceptionLocaleNotFound => "The locale list type is missing ";
        internal string ExceptionSimpleTypeRestrictionNull => "The locale list type has no restriction ";
        internal string ExceptionDocumentElementNull => "The document has no root element.";
        internal string ExceptionXpathCouldNotBeCast => "The list element could not be created: ";
        internal string ExceptionRootNodeNotFound => "The internal element is missing.";
        internal string ExceptionWebgisToolsElementNotFound => "The tools element is missing.";

        /// <summary>{0} the schema type, {1} the element.</summary>
        internal string ExceptionElementDoesNotHaveLicense => "{0}: the element {1} has no licence.";
        internal string ExceptionVersionCouldNotBeUpdated => "The version could not be updated: ";

        /// <summary>{0} the schema type.</summary>
        internal string ExceptionIXmlElementForRemoveIsNull => "{0}: the element to remove is missing.";
        internal string ExceptionTypeNotFound => "The simple type is missing: ";
        internal string ExceptionStringEnumsNull => "The simple type has no enumeration.";
    }
}
