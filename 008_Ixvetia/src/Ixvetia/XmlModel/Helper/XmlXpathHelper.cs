namespace Ixvetia.XmlModel.Helper
{
    /// <summary>
    /// Tokens that XPaths are put together from. A predicate is opened by OPEN_BRACKET (or
    /// OPEN_BRACE) before an attribute name and closed after the value, which EQUALS quotes.
    /// </summary>
    public static class XmlXpathHelper
    {
        public const string DOT = ".";
        public const string SLASH = "/";
        public const string DOUBLE_SLASH = "//";
        public const string OPEN_BRACKET = "[@";
        public const string CLOSE_BRACKET = "']";
        public const string OPEN_BRACE = "[@";
        public const string CLOSE_BRACE = "']";
        public const string EQUALS = "='";
    }
}
