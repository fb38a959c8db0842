using System;

namespace Ixvetia.Shared.Version
{
    /// <summary>
    /// Separators used when version and path texts are joined.
    /// </summary>
    public static class VersionNumberConstants
    {
        public static readonly string NewLine = Environment.NewLine;

        /// <summary>
        /// Joins a layer's TotalPath, as BaseLayer.TotalPathString does.
        /// </summary>
        public static readonly string PathSeparator = "//";

        /// <summary>
        /// Ends the URL part of a pasted "URL - label" text: the publisher form keeps what stands before it.
        /// </summary>
        public static readonly string HttpProtocolWithHyphener = " - ";
    }
}
