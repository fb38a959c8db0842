/*
 * Sanitizes copies of support-package files (configuration XML, configuration-profile JSON, free
 * text and log bytes) by replacing passwords with numbered placeholders and other secrets with
 * RemovedMarker. SanitizeConfigurationXml runs a password pass and a secret pass over element
 * names, then hands the result to SanitizeText, and SanitizeLogBytes also goes through
 * SanitizeText. The placeholder dictionaries and per-entry counters live on the instance and are
 * never cleared. As a result, the same password maps to the same placeholder in every file given
 * to one instance, and CreateReport summarises everything processed so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvetia.Shared.Helper
{

    /// <summary>
    /// Removes sensitive diagnostic values from copies of support-package
    /// files.
    /// </summary>
    public class SupportPackageSanitizer
    {

        // //////////////////////////////////////////////////
        // Constants
        // //////////////////////////////////////////////////

        public const string RemovedMarker = "***REMOVED***";

        public const string ReportFileName = "sanitize_report.txt";

        /// <summary>
        /// Prefix for password placeholders built by ReplacePlaceholder, giving values such as
        /// PW0001.
        /// </summary>
        private const string PasswordPlaceholderPrefix = "PW";

        private const string SecretPlaceholderPrefix = "SECRET";

        /// <summary>
        /// Case-insensitive, multiline options shared by most of the text patterns, so ^ and $
        /// match at each line break.
        /// </summary>
        private const RegexOptions RegexOptionsMultilineCi =
            RegexOptions.IgnoreCase
            | RegexOptions.Multiline
            | RegexOptions.CultureInvariant;


        // //////////////////////////////////////////////////
        // Constructors
        // //////////////////////////////////////////////////

        public SupportPackageSanitizer()
        {
        }


        // //////////////////////////////////////////////////
        // Methods
        // //////////////////////////////////////////////////

        public string SanitizeConfigurationXml(string xml, string entryName)
        {
            // Null or empty input is returned as is, without touching any counters.
            if (string.IsNullOrEmpty(xml))
            {
                return xml;
            }

            // The XML passes match element names case-sensitively because ignoreCase is false, so
            // a Password element is handled here but a password element is not.
            var result = SanitizeXmlContentByLocalNames(
                xml,
                entryName,
                PasswordXmlElementNames,
                false,
                ReplacePassword);

            result = SanitizeXmlContentByLocalNames(
                result,
                entryName,
                SecretXmlElementNames,
                false,
                ReplaceSecret);

            // After the element passes, the generic text patterns also run over the whole
            // document.
            return SanitizeText(result, entryName);
        }

        /// <summary>
        /// Counts the replacement first, then returns the trimmed value's placeholder. A null
        /// password is treated as empty, so every null or blank value shares one placeholder.
        /// </summary>
        public string ReplacePassword(string password, string entryName, string fieldName)
        {
            AddReplacement(entryName, fieldName);

            return ReplacePlaceholder(
                passwordPlaceholders,
                PasswordPlaceholderPrefix,
                (password ?? string.Empty).Trim());
        }

        public void AddReplacements(string entryName, string fieldName, int count)
        {
            // A count of zero or below adds nothing.
            for (var i = 0; i < count; i++)
            {
                AddReplacement(entryName, fieldName);
            }
        }

        public string SanitizeConfigurationProfileJson(string json, string entryName)
        {
            if (string.IsNullOrEmpty(json))
            {
                return json;
            }

            // Parsing is tried first, because invalid JSON cannot be partly cleaned.
            JToken root;
            try
            {
                root = JToken.Parse(json);
            }
            catch (JsonException)
            {
                // Unparseable input is counted under the field name invalid_json and replaced by a
                // fixed error document, so none of the original text survives.
                AddReplacement(entryName, "invalid_json");
                return "{\n  \"error\": \"Configuration profile could not be parsed and was removed.\"\n}\n";
            }

            // A root that is a scalar rather than an object or array has no properties and is
            // returned unchanged.
            if (!(root is JContainer container))
            {
                return json;
            }

            // The properties are copied to a list before values are reassigned, so the tree is not
            // changed while it is being enumerated.
            foreach (var property in container.DescendantsAndSelf().OfType<JProperty>().ToList())
            {
                if (property.Value.Type != JTokenType.String)
                {
                    continue;
                }

                string value = (string)property.Value;
                // Empty values, and values already beginning with the marker, are left alone so
                // that repeated runs do not count them again.
                if (string.IsNullOrEmpty(value)
                    || value.StartsWith(RemovedMarker, StringComparison.Ordinal))
                {
                    continue;
                }

                // Names such as Password, pass or PW match regardless of case and get a PW
                // placeholder. The dictionary is the one used by the XML pass, so equal values
                // share a placeholder across files.
                if (ProfilePasswordPropertyNames.IsMatch(property.Name))
                {
                    property.Value = ReplacePlaceholder(
                        passwordPlaceholders,
                        PasswordPlaceholderPrefix,
                        value.Trim());
                    AddReplacement(entryName, property.Name);
                }
                else if (ProfileSecretPropertyNames.IsMatch(property.Name))
                {
                    // Names in SecretXmlElementNames, compared regardless of case, are blanked
                    // with the marker rather than given a numbered placeholder.
                    property.Value = RemovedMarker;
                    AddReplacement(entryName, property.Name);
                }
            }

            // The output is always re-serialised with indentation, even when nothing was replaced,
            // so formatting can differ from the input.
            return root.ToString(Formatting.Indented);
        }

        public string SanitizeText(string text, string entryName)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            string result = text;
            // The patterns run in array order, each on the output of the one before.
            foreach (var regex in TextSecretPatterns)
            {
                result = regex.Replace(
                    result,
                    match =>
                    {
                        string existing = match.Groups["value"].Value;
                        if (existing.StartsWith(RemovedMarker, StringComparison.Ordinal))
                        {
                            return match.Value;
                        }

                        // Patterns without a successful name group are counted as
                        // generated_secret, for example the PrivateKey tag pattern and
                        // LogPawPattern.
                        string fieldName = match.Groups["name"].Success
                            ? match.Groups["name"].Value.ToLowerInvariant()
                            : "generated_secret";

                        AddReplacement(entryName, fieldName);
                        // Only the prefix is kept, taken from the named prefix group or otherwise
                        // the first unnamed group, followed by the marker. Each pattern ends in a
                        // lookahead, so the closing quote or tag is never consumed and stays in
                        // place. For example, <PrivateKey>abc</PrivateKey> becomes
                        // <PrivateKey>***REMOVED***</PrivateKey>.
                        return (match.Groups["prefix"].Success
                            ? match.Groups["prefix"].Value
                            : match.Groups[1].Value) + RemovedMarker;
                    });
            }

            return result;
        }

        public byte[] SanitizeLogBytes(byte[] bytes, string entryName)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return bytes;
            }

            // The bytes are decoded and re-encoded with the same LogEncoding, so the result is in
            // that encoding whatever the input used.
            string text = LogEncoding.GetString(bytes);
            return LogEncoding.GetBytes(
                SanitizeText(text, entryName));
        }

        public string CreateReport()
        {
            var sb = new StringBuilder();
            sb.AppendLine("IXVETIA Support Package Sanitization Report");
            sb.AppendLine("========================================");
            sb.AppendLine();
            sb.AppendLine("The following replacements were applied to copied support package files.");
            sb.AppendLine();
            // These totals are the sizes of the placeholder dictionaries, which hold distinct
            // trimmed values rather than the number of replacements made.
            sb.AppendLine(string.Format(
                "Unique password values replaced: {0}" + Environment.NewLine
                + "Unique secret values replaced: {1}",
                passwordPlaceholders.Count,
                secretPlaceholders.Count));

            sb.AppendLine();

            if (replacementCounters.Count == 0)
            {
                sb.AppendLine("No known secret fields were replaced.");
            }

            // Entries appear in case-insensitive ordinal order, each followed by its fields in the
            // same order with their counts.
            foreach (var foundFile in replacementCounters)
            {
                sb.AppendLine(foundFile.Key);

                foreach (var foundField in foundFile.Value)
                {
                    sb.AppendLine(string.Format(
                        "  {0}: {1}",
                        foundField.Key,
                        foundField.Value));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Becomes true after the first AddReplacement on this instance and stays true, since the
        /// counters are never cleared.
        /// </summary>
        public bool HasReplacements => replacementCounters.Count > 0;

        private string SanitizeXmlContentByLocalNames(
            string input,
            string entryName,
            IEnumerable<string> names,
            bool ignoreCase,
            Func<string, string> replacementProvider)
        {
            // Names are escaped before joining so that they match literally inside the
            // alternation.
            string escapedNames = string.Join(
                "|",
                names.Select(Regex.Escape));

            var flags = RegexOptions.CultureInvariant
                | (ignoreCase
                    ? RegexOptions.IgnoreCase
                    : RegexOptions.None);

            // Matches an element with an optional namespace prefix and attributes, its content,
            // and its closing tag. The content is lazy, so it stops at the first closing tag, and
            // Singleline lets it span lines. For example, <ns:Password>abc</ns:Password> becomes
            // <ns:Password>PW0001</ns:Password> the first time abc is seen.
            var valueRegex = new Regex(
                "(?<prefix><(?:[A-Za-z_][\\w.-]*:)?(?:"
                + escapedNames
                + ")(?:\\s[^<>]*)?>)(?<value>.*?)(?<suffix></(?:[A-Za-z_][\\w.-]*:)?(?:"
                + escapedNames
                + ")\\s*>)",
                flags | RegexOptions.Singleline);

            // Covers the self-closing form that holds the secret in a value attribute, such as
            // <Password value="abc"/>, where only the text inside the quotes is replaced.
            var selfClosingRegex = new Regex(
                "(?<prefix><(?:[A-Za-z_][\\w.-]*:)?(?:"
                + escapedNames
                + ")\\s(?:[^<>]*?\\s)?value\\s*=\\s*\")(?<value>[^\"]*)(?<suffix>\"[^<>]*/>)",
                flags | RegexOptions.Singleline);

            MatchEvaluator evaluator = match =>
            {
                string value = match.Groups["value"].Value;
                // Whitespace-only values, and values already starting with the marker, are
                // returned unchanged and not counted.
                if (string.IsNullOrWhiteSpace(value)
                    || value.StartsWith(RemovedMarker, StringComparison.Ordinal))
                {
                    return match.Value;
                }

                AddReplacement(entryName, match.Groups["name"].Value);
                return match.Groups["prefix"].Value
                    + replacementProvider(value.Trim())
                    + match.Groups["suffix"].Value;
            };

            // The element form is replaced first, then the self-closing form is run on that
            // output, with both using the same evaluator.
            return selfClosingRegex.Replace(
                valueRegex.Replace(input, evaluator),
                evaluator);
        }

        /// <summary>
        /// Unlike the public overload, this one does not count anything, because the calling
        /// evaluator has already done so.
        /// </summary>
        private string ReplacePassword(string input)
        {
            return ReplacePlaceholder(
                passwordPlaceholders,
                PasswordPlaceholderPrefix,
                input);
        }

        private string ReplaceSecret(string input)
        {
            return ReplacePlaceholder(
                secretPlaceholders,
                SecretPlaceholderPrefix,
                input);
        }

        /// <summary>
        /// A new value gets the next number, padded to four digits, so the first two distinct
        /// passwords become PW0001 and PW0002, while a repeated value returns its existing
        /// placeholder. Keys are compared ordinally, so values differing only in case get different
        /// placeholders.
        /// </summary>
        private static string ReplacePlaceholder(
            Dictionary<string, string> dictionary,
            string prefix,
            string input)
        {
            if (!dictionary.TryGetValue(input, out string replacement))
            {
                replacement = string.Format(
                    "{0}{1:0000}",
                    prefix,
                    dictionary.Count + 1);

                dictionary.Add(input, replacement);
            }

            return replacement;
        }

        /// <summary>
        /// A null entry name is stored under the empty string. Field counters for each entry are
        /// created on first use and ignore case, so password and Password add to the same count.
        /// </summary>
        private void AddReplacement(string entryName, string fieldName)
        {
            if (!replacementCounters.TryGetValue(
                entryName ?? string.Empty,
                out SortedDictionary<string, int> counters))
            {
                counters = new SortedDictionary<string, int>(
                    System.StringComparer.OrdinalIgnoreCase);

                replacementCounters.Add(
                    entryName ?? string.Empty,
                    counters);
            }

            counters.TryGetValue(fieldName, out int count);
            counters[fieldName] = count + 1;
        }

        /// <summary>
        /// These map trimmed original values to their placeholders and are kept for the life of the
        /// instance.
        /// </summary>
        private readonly Dictionary<string, string> passwordPlaceholders =
            new Dictionary<string, string>(System.StringComparer.Ordinal);

        private readonly Dictionary<string, string> secretPlaceholders =
            new Dictionary<string, string>(System.StringComparer.Ordinal);

        /// <summary>
        /// Keyed by entry name, then field name, each holding a replacement count, and read in
        /// sorted order by CreateReport.
        /// </summary>
        private readonly SortedDictionary<
            string,
            SortedDictionary<string, int>> replacementCounters =
            new SortedDictionary<
                string,
                SortedDictionary<string, int>>(System.StringComparer.OrdinalIgnoreCase);

        private static readonly string[] PasswordXmlElementNames =
        {
            "Password"
        };

        private static readonly string[] SecretXmlElementNames =
        {
            "PrivateKey",
            "ServiceAccess_SecretValue",
            "SecretValue"
        };

        private static readonly Regex ProfilePasswordPropertyNames =
            new Regex(
                "^(Password|Pass|PW)$",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Built from the XML secret element names so that JSON property names are matched against
        /// the same list, here as a whole name and regardless of case.
        /// </summary>
        private static readonly Regex ProfileSecretPropertyNames =
            new Regex(
                "^(" + string.Join("|", SecretXmlElementNames.Select(Regex.Escape)) + ")$",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Captures PrivateKey content up to the next &lt;, with the opening tag as unnamed group
        /// 1, which becomes the kept prefix.
        /// </summary>
        private static readonly Regex XmlPasswordSecretPattern =
            new Regex(
                "(<(?:PrivateKey|[A-Za-z_][\\w.-]*:PrivateKey)(?:\\s[^<>]*)?>)(?<secret>[^<]+)(?=</(?:PrivateKey|[A-Za-z_][\\w.-]*:PrivateKey)>)",
                RegexOptionsMultilineCi);

        /// <summary>
        /// The second alternative handles the self-closing value attribute form of the secret
        /// elements. This pattern is the only one in TextSecretPatterns built without IgnoreCase.
        /// </summary>
        private static readonly Regex XmlSecretSecretPattern =
            new Regex(
                "(<(?:ServiceAccess_SecretValue|SecretValue|[A-Za-z_][\\w.-]*:(?:ServiceAccess_SecretValue|SecretValue))(?:\\s[^<>]*)?>)(?<secret>[^<]+)(?=</(?:ServiceAccess_SecretValue|SecretValue|[A-Za-z_][\\w.-]*:(?:ServiceAccess_SecretValue|SecretValue))>)"
                + "|(?<prefix><(?:[A-Za-z_][\\w.-]*:)?(?:ServiceAccess_SecretValue|SecretValue)\\s(?:[^<>]*?\\s)?value\\s*=\\s*\")(?<secret>[^\"]+)(?=\"[^<>]*/>)",
                RegexOptions.CultureInvariant);

        private static readonly Regex JsonPasswordSecretPattern =
            new Regex(
                "(\\\"(?<name>PrivateKey|ServiceAccess_SecretValue|SecretValue)\\\"\\s*:\\s*\\\")(?<secret>[^\\\"]+)(?=\\\")",
                RegexOptionsMultilineCi);

        /// <summary>
        /// Matches assignments such as db_password = "x", where the identifier contains one of the
        /// listed keywords. The identifier is lowercased to become the counted field name.
        /// </summary>
        private static readonly Regex SignalKVictimPattern =
            new Regex(
                "(?<prefix>\\b(?<name>[A-Za-z_][A-Za-z0-9_]*(?:password|secret|apikey|privatekey|privkey|otpr|jwt|ovpnotp)[A-Za-z0-9_]*)\\b\\s*=\\s*\")(?<secret>[^\"\\r\\n]+)(?=\")",
                RegexOptionsMultilineCi);

        /// <summary>
        /// Matches a JSON-style "key": "value" pair at the start of a line, but only when it is
        /// followed by a comma or closing brace and then a line end.
        /// </summary>
        private static readonly Regex SignalLogVictimPattern =
            new Regex(
                "(?<prefix>(?:^|\\r?\\n)\\s*\"(?<name>password|pw|PrivateKey|ServiceAccess_SecretValue|SecretValue|api[-_]?key|token|secret)\"\\s*:\\s*\")(?<secret>[^\"\\r\\n]+)(?=\"[,}]\\s*(?:\\r?\\n|$))",
                RegexOptionsMultilineCi);

        /// <summary>
        /// Replaces only the line directly after a case-sensitive "Paw keys:" header line.
        /// </summary>
        private static readonly Regex LogPawPattern =
            new Regex(
                "(?<prefix>Paw keys:\\r?\\n)(?<secret>[^\\r\\n]+)",
                RegexOptions.CultureInvariant);

        /// <summary>
        /// Order matters, because each pattern sees text already changed by the patterns before it.
        /// </summary>
        private static readonly Regex[] TextSecretPatterns =
        {
            SignalKVictimPattern,
            SignalLogVictimPattern,
            XmlPasswordSecretPattern,
            XmlSecretSecretPattern,
            JsonPasswordSecretPattern,
            LogPawPattern
        };

        private static readonly Encoding LogEncoding =
            Encoding.GetEncoding(28591);
    }

}
