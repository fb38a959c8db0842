/*
 * Builds an HTML difference view of two XML documents with the XmlDiffPatch library. CompareXml
 * writes both strings to temporary files and passes them to CompareFiles. CompareFiles has XmlDiff
 * write a diffgram, then gives the original file and that diffgram to XmlDiffView, which renders
 * HTML into another temporary file. The result is the path of that HTML file, or null when the
 * documents compare as identical under the ignore options. One XmlDiff instance, configured once
 * in the constructor, is reused for every comparison.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.XmlDiffPatch;

namespace Ixvetia.XmlModel.XmlDifference
{
    /// <summary>
    /// A service that provides helper functions to provide difference between xml documents in html format.
    /// </summary>
    public class OldXmlDifferenceService
    {

        private XmlDiff _difffer = new XmlDiff();
        private XmlDiffOptions _diffOptions;

        /// <summary>
        /// Passed as the third argument of XmlDiff.Compare, which says whether the inputs are
        /// fragments; false means each file is parsed as a whole document.
        /// </summary>
        private bool _checkForWhitespaceAndComments = false;

        public OldXmlDifferenceService()
        {
            this._diffOptions = new XmlDiffOptions();
            // These flags make XmlDiff ignore processing instructions, child order, comments, DTD,
            // namespaces, prefixes, whitespace and the XML declaration, so reordered children
            // alone count as identical.
            this._diffOptions |= XmlDiffOptions.IgnorePI;
            this._diffOptions |= XmlDiffOptions.IgnoreChildOrder;
            this._diffOptions |= XmlDiffOptions.IgnoreComments;
            this._diffOptions |= XmlDiffOptions.IgnoreDtd;
            this._diffOptions |= XmlDiffOptions.IgnoreNamespaces;
            this._diffOptions |= XmlDiffOptions.IgnorePrefixes;
            this._diffOptions |= XmlDiffOptions.IgnoreWhitespace;
            this._diffOptions |= XmlDiffOptions.IgnoreXmlDecl;
            this._difffer.Algorithm = XmlDiffAlgorithm.Auto;
            this._difffer.Options = this._diffOptions;
        }

        /// <summary>
        /// compare the given xml strings
        /// </summary>
        /// <param name="xml1">old xml</param>
        /// <param name="xml2">new xml</param>
        /// <param name="versionName1">name of the old</param>
        /// <param name="versionName2">name of the new</param>
        public string CompareXml(string xml1, string xml2, string versionName1, string versionName2)
        {
            string diffFile1 = Path.GetTempFileName();
            string diffFile2 = Path.GetTempFileName();

            System.IO.File.WriteAllText(diffFile1, xml1);
            System.IO.File.WriteAllText(diffFile2, xml2);

            return this.CompareFiles(diffFile1, diffFile2, versionName1, versionName2);
        }

        /// <summary>
        /// compare the given xml files
        /// </summary>
        /// <param name="file1">old xml</param>
        /// <param name="file2">new xml</param>
        /// <param name="versionName1">name of the old</param>
        /// <param name="versionName2">name of the new</param>
        public string CompareFiles(string file1, string file2, string versionName1, string versionName2)
        {
                // Appending ".xml" yields a path other than the empty file GetTempFileName
                // creates, and the diffgram is written to that new path.
                string diffgram = Path.GetTempFileName() + ".xml";
                XmlTextWriter writer = new XmlTextWriter(new StreamWriter(diffgram));
                writer.Formatting = Formatting.Indented;
                bool identical = false;

                try
                {
                    // Returns true when the files are equal under the options; otherwise the
                    // diffgram describing the changes is written through the writer.
                    identical = this._difffer.Compare(file1, file2, this._checkForWhitespaceAndComments, writer);
                }
                catch (XmlException ex)
                {
                    // The writer is closed before rethrowing so the diffgram file handle is
                    // released.
                    writer.Close();
                    throw ex;
                }
               
                writer.Close();

                if (identical == true)
                {
                    // Callers must treat null as "no differences", not as a failure.
                    return null;  // No Differences
                }
                else
                {
                    // XmlDiffView rebuilds both sides from the original source plus the diffgram,
                    // so it reads file1 rather than file2.
                    XmlDiffView dif = new XmlDiffView();
                    XmlTextReader origReader = new XmlTextReader(file1);
                    XmlTextReader newReader = new XmlTextReader(diffgram);
                    dif.Load(origReader, newReader);

                    string diffHtmlTempFileName = Path.GetTempFileName() + ".html";
                    StreamWriter sw = new StreamWriter(diffHtmlTempFileName);
                    sw.Write("<html><title>IXVETIA XML Difference View</title><body>");
                    sw.Write("<style type='text/css'>div.map-settings-comparison table { font-size: 14px; }</style>");
                    // Version names are escaped before being inserted into the HTML.
                    sw.Write("<h2>Comparison View <b>" + System.Security.SecurityElement.Escape(versionName1) + "</b> VS <b>" + System.Security.SecurityElement.Escape(versionName2) + "</b></h2>");
                    dif.GetHtml(sw);
                    sw.Write("</body></html>");
                    sw.Close();
                    origReader.Close();
                    newReader.Close();
                    // Delete temp files
                    System.IO.File.Delete(diffgram);

                    // The HTML file is left on disk for the caller to open.
                    return diffHtmlTempFileName;
                }
        }
    }

}
