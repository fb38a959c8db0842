namespace Ixvetia.Standalone.Shared
{
    /// <summary>
    /// Exception texts of the shared Standalone library.
    /// </summary>
    internal static class Strings
    {
        internal const string Exception_Method_InvalidParameter = "The method was called with an invalid parameter (null).";
    }
}
