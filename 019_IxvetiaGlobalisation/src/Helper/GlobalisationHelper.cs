/*
 * Looks up translated strings in the embedded Txt resources for a culture and caches each result
 * per key and two-letter language. A culture is searched from most specific up to the invariant
 * culture, and the first entry with an equal key wins. An explicit language code picks the German
 * or the English culture; without one, the current culture of the shared GlobalisationSettings is
 * used. Enum values can be translated by using their DescriptionAttribute text as the resource
 * key.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Ixvetia.Globalisation.Settings;

namespace Ixvetia.Globalisation.Helper
{
    public static class GlobalisationHelper
    {
        #region static

        private static ResourceManager rm = new ResourceManager("Ixvetia.Globalisation.LocalisationFiles.Txt", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Holds both translations and missing-translation placeholders, and nothing here removes
        /// entries, so a missed key keeps its placeholder for the life of the process.
        /// </summary>
        private static ConcurrentDictionary<string, string> _LocaliseStringCache = new ConcurrentDictionary<string, string>();

        private static readonly CultureInfo _CultureDe = new CultureInfo(GlobalisationSettings.CULTURE_DE);

        private static readonly CultureInfo _CultureEn = new CultureInfo(GlobalisationSettings.CULTURE_EN);

        public static CultureInfo CultureDe => _CultureDe;

        public static CultureInfo CultureEn => _CultureEn;

        public static IEnumerable<DictionaryEntry> GetDirectoryEntries(CultureInfo culture, string language = null)
        {
            // The second true creates the resource set if it is not loaded yet; the third true
            // falls back to parent cultures. The language argument is not used here.
            // Each culture up to the invariant one is searched in turn, most specific first.
            var entries = Enumerable.Empty<DictionaryEntry>();
            // For example, de-DE is searched as de-DE, then de, then invariant; with parent
            // fallback a missing culture can return its parent's set, so entries may repeat, which
            // is harmless because the first match is taken.
            for (var current = culture; ; current = current.Parent)
            {
                var set = rm.GetResourceSet(current, true, true);
                if (set is not null)
                {
                    entries = entries.Concat(set.OfType<DictionaryEntry>());
                }

                // The invariant culture is its own Parent, so this check is the only way the loop
                // ends.
                if (current.Equals(CultureInfo.InvariantCulture))
                {
                    break;
                }
            }

            return entries;
        }

        public static string LocaliseString(this string key, string language = null)
        {
            var culture = GetCulture(language);
            // Key "Save" under de-DE gives "Savexde"; cultures sharing a language, such as de-AT
            // and de-DE, share one cache entry.
            var cacheKey = $"{key}x{culture.TwoLetterISOLanguageName}";
            if (_LocaliseStringCache.ContainsKey(cacheKey))
            {
                return _LocaliseStringCache[cacheKey];
            }

            // With no match, FirstOrDefault yields a default DictionaryEntry whose Value is null;
            // object Equals on string keys compares them case-sensitively.
            DictionaryEntry entry = GetDirectoryEntries(culture, language).FirstOrDefault(e => e.Key.Equals(key));
            string translation = entry.Value?.ToString();

            if (entry.Value is null)
            {
                // For key "Save" this gives "NO_TRANSLATION_Save", which is cached like a real
                // translation.
                translation = $"NO_TRANSLATION_{key}";
            }

            // When two threads miss the same key at once, the first TryAdd wins and both return
            // equal strings.
            _LocaliseStringCache.TryAdd(cacheKey, translation);
            return translation;
        }

        public static bool IsStringLocalisable(this string key, string language = null)
        {
            // Unlike LocaliseString, this always searches the resources and never reads or fills
            // the cache.
            return GetDirectoryEntries(GetCulture(language), language).FirstOrDefault(e => e.Key.Equals(key)).Value is not null;
        }

        private static CultureInfo GetCulture(string language)
        {
            if (language is not null)
            {
                // Any code other than the German one, including unknown codes, resolves to
                // English.
                return language.Equals(GlobalisationSettings.TWO_LETTER_DE) ? CultureDe : CultureEn;
            }
            else
            {
                return GlobalisationSettings.Instance.CurrentCulture;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is culture de.
        /// </summary>
        public static bool IsCultureDe => string.Equals(GlobalisationSettings.Instance.CurrentCulture.Name, GlobalisationSettings.CULTURE_DE);

        public static string GetLanguageFromCode(string languageCode)
        {
            // For "de-DE" this yields "de"; a code shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException.
            return languageCode is not null
                ? languageCode.Substring(0, 2)
                : GlobalisationSettings.TWO_LETTER_EN;
        }

        public static string GetEnumDescription(Type enumType, object enumValue)
        {
            if (enumValue is null)
            {
                return null;
            }

            // The field is looked up by the value's name; without a DescriptionAttribute the name
            // itself is returned and becomes the resource key.
            var attribute = enumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

            if (attribute is null)
            {
                return enumValue.ToString();
            }

            return attribute.Description;
        }

        public static string LocaliseEnumByDescription(Type enumType, object enumValue, string language = null)
        {
            return LocaliseString(GetEnumDescription(enumType, enumValue), language);
        }

        #endregion
    }
}
