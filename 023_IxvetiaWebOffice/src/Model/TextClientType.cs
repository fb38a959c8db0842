namespace Ixvetia.WebOffice.Model
{
    /// <summary>
    /// Text client type
    /// </summary>
    public enum TextClientType
    {
        /// <summary>Flex</summary>
        Flex = 0,

        /// <summary>Core</summary>
        Core = 1,

        /// <summary>HTML</summary>
        HTML = 2,

        /// <summary>Common</summary>
        Common = 3,
    }
}
