namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Exception, log and warning texts of XsdModelBase.
    /// </summary>
    internal static class Messages
    {
        /// <summary>{0} the model type, {1} the name.</summary>
        internal const string ExceptionNameNotDefinedInSchema = "{0}: der Name {1} ist im Schema nicht definiert.";

        /// <summary>{0} the element, {1} the path.</summary>
        internal const string LogPathFindingProblem = "Der Pfad {1} kann ab dem Element {0} nicht aufgeloest werden.";

        /// <summary>{0} key, {1} key element, {2} selector, {3} field, {4} element.</summary>
        internal const string ErrorKeyGetElementNameForXpath = "Schluessel {0} an {1}: der Selektor {2} (Feld {3}) findet ab {4} kein Element.";

        /// <summary>{0} key, {1} element, {2} selector, {3} field, {4} target element, {5} field.</summary>
        internal const string ErrorKeyGetAttributeForXpath = "Schluessel {0} an {1}: das Element {4} des Selektors {2} hat kein Attribut {3}.";

        /// <summary>{0} the key.</summary>
        internal const string ErrorKeyUnkown = "Schluessel {0}: kein Zielelement hat das Feldattribut.";

        internal const string WarningAttributeRefWithoutKeyDefinition = "Das Referenzattribut ";

        internal const string WarningAttributeInElement = " im Element ";

        internal const string WarningFullAttribute = " hat weder Typ noch Einschraenkung.";

        /// <summary>Name of the built-in key-reference string type (EXPRESSION/SELECTION).</summary>
        internal const string TypeString = "BRALEMEXKEYREFTYPE";
    }
}
