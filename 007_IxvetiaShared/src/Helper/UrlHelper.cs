using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Ixvetia.Shared.Helper
{
    public static class UrlHelper
    {
        private static readonly Regex PasswordParameter = new Regex(@"(?<Label>[?&|]\w*(password|passwort|pwd)\w*=)[^&|]*", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// True for an absolute http or https url.
        /// </summary>
        public static bool CheckUrlSyntax(this string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }
            return Uri.TryCreate(url.Trim(), UriKind.Absolute, out Uri uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public static bool? IsHttpsUrl(string url)
        {
            if (!CheckUrlSyntax(url))
            {
                return null;
            }
            return new Uri(url.Trim()).Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Appends "/" unless the url ends with it; null stays null.
        /// </summary>
        public static string AddSlashToUrlIfNotExist(this string url)
        {
            if (url == null || url.EndsWith("/"))
            {
                return url;
            }
            return url + "/";
        }

        /// <summary>
        /// Removes the ending chars once when the text ends with them; null stays null.
        /// </summary>
        public static string RemoveLastCharsFromIfExist(this string text, string chars)
        {
            if (text == null || string.IsNullOrEmpty(chars) || !text.EndsWith(chars))
            {
                return text;
            }
            return text.Substring(0, text.Length - chars.Length);
        }

        /// <summary>
        /// Encodes text for a url query; spaces become "+" unless spaceAsPlus is false, then
        /// "%20". Null gives null.
        /// </summary>
        public static string UrlEncode(string text, bool spaceAsPlus = true)
        {
            if (text == null)
            {
                return null;
            }
            return spaceAsPlus ? HttpUtility.UrlEncode(text) : Uri.EscapeDataString(text);
        }

        public static string UrlDecode(string text)
        {
            return text == null ? null : HttpUtility.UrlDecode(text);
        }

        /// <summary>
        /// Keeps letters, digits and the valid chars; every other char is written as %XX of its
        /// UTF-8 bytes, in upper or lower case hex.
        /// </summary>
        public static string EncodeUmdbString(string text, bool upperCase, string validChars)
        {
            if (text == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (char.IsLetterOrDigit(c) || (validChars != null && validChars.IndexOf(c) >= 0))
                {
                    sb.Append(c);
                    continue;
                }
                foreach (byte b in Encoding.UTF8.GetBytes(c.ToString()))
                {
                    sb.Append('%').Append(b.ToString(upperCase ? "X2" : "x2"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The url with the value of every password parameter replaced, for logging.
        /// </summary>
        public static string RemovePasswordForLoggingFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }
            return PasswordParameter.Replace(url, m => m.Groups["Label"].Value + "***");
        }

        /// <summary>
        /// The part after the first "?", or an empty string.
        /// </summary>
        public static string GetUrlParameter(string url)
        {
            int pos = url?.IndexOf('?') ?? -1;
            return pos < 0 ? string.Empty : url.Substring(pos + 1);
        }

        /// <summary>
        /// The part before the first "?".
        /// </summary>
        public static string GetUrlWithoutParameter(string url)
        {
            int pos = url?.IndexOf('?') ?? -1;
            return pos < 0 ? url : url.Substring(0, pos);
        }

        /// <summary>
        /// Opens the url in the default browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        /// <summary>
        /// Opens the file or folder with the program the system assigns to it; false when it
        /// cannot be opened.
        /// </summary>
        public static bool OpenFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
