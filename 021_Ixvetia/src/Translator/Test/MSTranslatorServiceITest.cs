/*
 * NUnit integration tests that call MSTranslatorService for language detection and batch
 * translation. Each test builds its own service, awaits the async call, and compares the result
 * with an exact expected string. Because they are marked Explicit, NUnit runs them only when they
 * are selected by name.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvetia.Translator.Test
{
    [TestFixture]
    public class MSTranslatorServiceITest
    {
        [Test]
        [Explicit("calls the live translation service; the key is only a placeholder")]
        public async Task TestDetectLanguage()
        {
            MSTranslatorService service = new MSTranslatorService();
            string detectedSourceLanguage = "de";

            // The expected values are short language codes such as "de" and "pl", compared
            // case-sensitively.
            string detectedSourceLanguageActual = await service.DetectLanguage("Hallo");

            Assert.AreEqual(detectedSourceLanguage, detectedSourceLanguageActual);

            detectedSourceLanguage = "pl";

            detectedSourceLanguageActual = await service.DetectLanguage("nic mi nie jest");

            Assert.AreEqual(detectedSourceLanguage, detectedSourceLanguageActual);

            detectedSourceLanguage = "en";

            // Mostly Latin letters with repeated umlauts are expected to come back as "en", which
            // fixes how the service classifies mixed input.
            detectedSourceLanguageActual = await service.DetectLanguage("Hellööööö");

            Assert.AreEqual(detectedSourceLanguage, detectedSourceLanguageActual);
        }

        [Test]
        [Explicit("calls the live translation service; the key is only a placeholder")]
        public async Task TestTranslateTexts()
        {
            MSTranslatorService service = new MSTranslatorService();

            List<String> translationTexts = new List<string> {
                "Hallo",
                "Dies ist ein Test"
            };

            List<string> translationTextsActual = await service.TranslateTexts(translationTexts, "de", "en");

            // The count is checked first so the indexed reads below cannot go out of range;
            // results must keep the input order.
            Assert.AreEqual(2, translationTextsActual.Count);
            Assert.AreEqual("Hello", translationTextsActual[0]);
            Assert.AreEqual("This is a test", translationTextsActual[1]);
        }

        [Test]
        [Explicit("calls the live translation service; the key is only a placeholder")]
        public async Task TestTranslateTextsAnd()
        {
            MSTranslatorService service = new MSTranslatorService();

            List<String> translationTexts = new List<string> {
                "Verkehr & Infrastruktur"
            };

            List<string> translationTextsActual = await service.TranslateTexts(translationTexts, "de", "en");

            Assert.AreEqual(1, translationTextsActual.Count);
            // The ampersand must come back literally, so an HTML-escaped "&amp;" in the result
            // fails this test.
            Assert.AreEqual("Transport & Infrastructure", translationTextsActual[0]);
        }
    }
}
