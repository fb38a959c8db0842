using System.Globalization;

namespace Ixvetia.Shared.Version
{
    /// <summary>
    /// Parts of an XSD/project version number "major.minor.revision[.build]" (e.g. "109.5.2").
    /// </summary>
    public static class VersionUtil
    {
        public static readonly string VERSION_UNKNOWN_STRING = "<unknown version>";

        /// <summary>
        /// The major number; 0 when the version is missing, unknown or not a number. With
        /// fromEnd the numbers are counted from the last dot, so a text prefix ("v 109.5.2") does
        /// not matter.
        /// </summary>
        public static int GetXsdVersionNumberMajor(this string version, bool fromEnd = false)
        {
            return GetPart(version, 0, fromEnd);
        }

        public static int GetXsdVersionNumberMinor(string version, bool fromEnd = false)
        {
            return GetPart(version, 1, fromEnd);
        }

        public static int GetXsdVersionNumberRevision(string version, bool fromEnd = false)
        {
            return GetPart(version, 2, fromEnd);
        }

        private static int GetPart(string version, int index, bool fromEnd)
        {
            if (string.IsNullOrWhiteSpace(version) || version == VERSION_UNKNOWN_STRING)
            {
                return 0;
            }
            string[] parts = version.Trim().Split('.');
            if (fromEnd && parts.Length > 0)
            {
                int start = parts[0].LastIndexOfAny(new[] { ' ', 'v', 'V' });
                parts[0] = parts[0].Substring(start + 1);
            }
            if (index >= parts.Length)
            {
                return 0;
            }
            return int.TryParse(parts[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
        }
    }
}
