/*
 * Answers attribute default-value requests through a supplied delegate, and fills an XmlDocument
 * from a string or file path with DTDs prohibited and no external resolution. Both load methods
 * clear the document's resolver, then load through a reader built from one shared settings
 * factory; a null document throws before any reading.
 */
using System;
using System.IO;
using System.Xml;
namespace Ixvetia.Shared.XmlAdapter
{
    public class FunctionAttributeProvider : IDefaultAttributeProvider
    {
        /// <summary>
        /// Each lookup calls whatever delegate this field holds at that moment, so reassigning it
        /// changes later results.
        /// </summary>
        public Func<string, string> _ResultFunction;
        public FunctionAttributeProvider(Func<string, string> result)
        {
            _ResultFunction = result;
        }
        public string GetAttributeDefaultValue(string attribute)
        {
            return _ResultFunction(attribute);
        }
    }
    public static class SecureXml
    {
        private static XmlReaderSettings CreateSafeReaderSettings()
        {
            // With Prohibit, input containing a DOCTYPE makes the reader throw an XmlException
            // instead of parsing it.
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };
        }
        public static void LoadXml(System.Xml.XmlDocument document, string xml)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            document.XmlResolver = null;
            using (StringReader reader = new StringReader(xml))
            {
                using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeReaderSettings()))
                {
                    document.Load(xmlReader);
                }
            }
        }
        public static void Load(System.Xml.XmlDocument document, string path)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            document.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(path, CreateSafeReaderSettings()))
            {
                document.Load(xmlReader);
            }
        }
    }
}
