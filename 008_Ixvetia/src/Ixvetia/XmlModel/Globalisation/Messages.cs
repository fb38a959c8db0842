namespace Ixvetia.XmlModel.Globalisation
{
    /// <summary>
    /// Texts of the schema cache (XsdModlCache) and of the DFA builder (DFAMachine).
    /// </summary>
    internal static class Messages
    {
        /// <summary>Separator between the nodes printed by DFAMachine.PrintNodes.</summary>
        internal const string Blanks = " ";

        internal const string CompositeNodeBlank = "Der zusammengesetzte Schemaknoten hat keine Kindknoten.";

        internal const string SchemaSequenceNodeBlank = "Die Schemasequenz hat keine Kindknoten.";

        internal const string CreateDfaExcpetion = "Der Automat kann fuer diesen Schemaknoten nicht erstellt werden: ";

        internal const string ErrorCache1 = "Der Schema-Cache ";

        internal const string ErrorCache2 = " konnte nicht gelesen werden; er wird neu erstellt.";

        /// <summary>Cache file name: {0} schema hash, {1} version number, {2} extension.</summary>
        internal const string SchemaFileName = "{0}_{1}{2}";

        internal const string SchemaFileExtension = ".json";

        internal const string WarnCache1 = "Die alte Cachedatei ";

        internal const string WarnCache2 = " konnte nicht geloescht werden.";

        internal const string ErrorCache3 = "Der Schema-Cache fuer {0} konnte nicht geschrieben werden.";
    }
}
