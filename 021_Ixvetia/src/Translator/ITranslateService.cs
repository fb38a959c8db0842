using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvetia.Translator
{
    /// <summary>
    /// Language codes such as "de" and "en" are passed and returned as plain strings.
    /// </summary>
    public interface ITranslateService
    {
        /// <summary>
        /// Detect the language.
        /// </summary>
        /// <param name="inputToTranslate">The string for which the language should be detected.</param>
        Task<String> DetectLanguage(String inputToTranslate);

        /// <summary>
        /// Translate provided lists of strings.
        /// </summary>
        /// <param name="texts">The list of texts, which should be translated.</param>
        /// <param name="from">The source language of the texts.</param>
        /// <param name="to">The target language.</param>
        /// <returns>A list of translation results.</returns>
        Task<List<String>> TranslateTexts(List<String> texts, String from, String to);
    }
}
