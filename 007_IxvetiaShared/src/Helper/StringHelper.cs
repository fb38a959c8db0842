using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixvetia.Shared.Helper
{
    public static class StringHelper
    {
        private const string Ellipsis = "...";

        /// <summary>
        /// The part before the first search (with search when includeSearch). When search is not
        /// found: the whole value, or null when returnValueIfNotFound is false. Null stays null.
        /// </summary>
        public static string CutAfterStarts(this string value, string search, bool includeSearch = false, bool returnValueIfNotFound = true)
        {
            if (value == null || string.IsNullOrEmpty(search))
            {
                return value;
            }
            int pos = value.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return returnValueIfNotFound ? value : null;
            }
            return value.Substring(0, includeSearch ? pos + search.Length : pos);
        }

        /// <summary>
        /// The part from the first search on (with search when includeSearch, else after it).
        /// When search is not found: the whole value when returnValueIfNotFound, else null.
        /// </summary>
        public static string CutBefore(this string value, string search, bool includeSearch, bool returnValueIfNotFound)
        {
            if (value == null || string.IsNullOrEmpty(search))
            {
                return value;
            }
            int pos = value.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return returnValueIfNotFound ? value : null;
            }
            return value.Substring(includeSearch ? pos : pos + search.Length);
        }

        /// <summary>
        /// Cut at the last search: the part before it (beforeLast) or after it. Without search the
        /// value is returned unchanged.
        /// </summary>
        public static string CutLast(this string value, string search, bool beforeLast = true)
        {
            if (value == null || string.IsNullOrEmpty(search))
            {
                return value;
            }
            int pos = value.LastIndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return value;
            }
            return beforeLast ? value.Substring(0, pos) : value.Substring(pos + search.Length);
        }

        /// <summary>
        /// The value without one trailing end; null and empty pass through.
        /// </summary>
        public static string CutWhenAtEnd(this string value, string end)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(end) || !value.EndsWith(end, StringComparison.Ordinal))
            {
                return value;
            }
            return value.Substring(0, value.Length - end.Length);
        }

        /// <summary>
        /// The value without one leading start; null and empty pass through.
        /// </summary>
        public static string CutWhenAtStart(this string value, string start)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(start) || !value.StartsWith(start, StringComparison.Ordinal))
            {
                return value;
            }
            return value.Substring(start.Length);
        }

        /// <summary>
        /// The value before the nr-th occurrence of c (e.g. a portal url cut before its fourth '/');
        /// the whole value when c occurs fewer times; null and empty pass through.
        /// </summary>
        public static string CutWhenNrOccurrence(this string value, char c, int nr)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            int pos = -1;
            for (int i = 0; i < nr; i++)
            {
                pos = value.IndexOf(c, pos + 1);
                if (pos < 0)
                {
                    return value;
                }
            }
            return value.Substring(0, pos);
        }

        /// <summary>
        /// At most length chars of the value.
        /// </summary>
        public static string CutAfterLength(this string value, int length)
        {
            if (value == null || value.Length <= length)
            {
                return value;
            }
            return value.Substring(0, length);
        }

        public static string AddCharsAtEndIfMissing(this string value, string chars)
        {
            if (value == null || value.EndsWith(chars, StringComparison.Ordinal))
            {
                return value;
            }
            return value + chars;
        }

        public static string AddCharsAtBeginningIfMissing(this string value, string chars)
        {
            if (value == null || value.StartsWith(chars, StringComparison.Ordinal))
            {
                return value;
            }
            return chars + value;
        }

        /// <summary>
        /// Left-pads the value with '0' to length chars ("2", 3 gives "002").
        /// </summary>
        public static string AddZerosBeginning(this string value, int length)
        {
            return value?.PadLeft(length, '0');
        }

        /// <summary>
        /// Values longer than maxLength are cut and end with "...", the whole being maxLength
        /// chars long.
        /// </summary>
        public static string ShortStringAfter(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, Math.Max(0, maxLength - Ellipsis.Length)) + Ellipsis;
        }

        /// <summary>
        /// Values longer than maxLength keep their beginning and end with "..." in the middle,
        /// the whole being maxLength chars long.
        /// </summary>
        public static string ShortStringMiddle(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }
            int keep = Math.Max(0, maxLength - Ellipsis.Length);
            int head = (keep + 1) / 2;
            int tail = keep - head;
            return value.Substring(0, head) + Ellipsis + value.Substring(value.Length - tail);
        }

        /// <summary>
        /// Every char not allowed in a file name becomes "_".
        /// </summary>
        public static string ReplaceInvalidFileNameCharacters(this string value)
        {
            if (value == null)
            {
                return null;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(value.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }

        /// <summary>
        /// Keeps letters, digits and "_" only.
        /// </summary>
        public static string EliminateSpecialChars(string value)
        {
            if (value == null)
            {
                return null;
            }
            return new string(value.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        public static string FirstCharToUpper(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return char.ToUpper(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// The text between the first start and the next end after it; null when either is missing.
        /// </summary>
        public static string ExtractStringBetween(string value, string start, string end)
        {
            if (value == null)
            {
                return null;
            }
            int from = value.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
            {
                return null;
            }
            from += start.Length;
            int to = value.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? null : value.Substring(from, to - from);
        }

        /// <summary>
        /// The content of the first html tag of that name (its opening tag may have attributes);
        /// "" when there is none, null for a null text.
        /// </summary>
        public static string ExtractStringBetweenTag(string value, string tag)
        {
            if (value == null)
            {
                return null;
            }
            Match match = Regex.Match(value, "<" + Regex.Escape(tag) + @"(\s[^>]*)?>(?<content>.*?)</" + Regex.Escape(tag) + @"\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return match.Success ? match.Groups["content"].Value : string.Empty;
        }

        /// <summary>
        /// The service name of an ArcGIS REST url (".../rest/services/Folder/Name/MapServer/1"
        /// gives "Name", with withFolder "Folder/Name"); urlDecode decodes it and trim removes
        /// outer white space. The case is kept. Null when the url holds no service.
        /// </summary>
        public static string ExtractArcGisServiceName(string url, bool withFolder = false, bool urlDecode = false, bool trim = false)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            const string marker = "/rest/services/";
            int pos = url.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (pos < 0)
            {
                return null;
            }
            string[] segments = url.Substring(pos + marker.Length).Split(new[] { '/', '?' }, StringSplitOptions.RemoveEmptyEntries);
            int typeIndex = Array.FindIndex(segments, s => s.EndsWith("Server", StringComparison.OrdinalIgnoreCase));
            if (typeIndex <= 0)
            {
                return null;
            }
            string name = withFolder ? string.Join("/", segments.Take(typeIndex)) : segments[typeIndex - 1];
            if (urlDecode)
            {
                name = Uri.UnescapeDataString(name);
            }
            return trim ? name.Trim() : name;
        }

        /// <summary>
        /// True when both lists hold the same strings in the same order (two nulls are equal).
        /// </summary>
        public static bool IsPathEqual(List<string> a, List<string> b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Similarity of two strings from 0 (nothing alike) to 1 (equal): 1 minus the Levenshtein
        /// distance divided by the longer length. Two empty strings give 1.
        /// </summary>
        public static double GetStringMatchingDistance(string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            int max = Math.Max(a.Length, b.Length);
            if (max == 0)
            {
                return 1;
            }
            int[] previous = Enumerable.Range(0, b.Length + 1).ToArray();
            int[] current = new int[b.Length + 1];
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return 1.0 - (double)previous[b.Length] / max;
        }
    }
}
