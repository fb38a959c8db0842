using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Helper;
using XmlHandler.Globalisation;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Provides tools for the JDBC table configuration. 
    /// </summary>
    public class BralemexSchemaJdbcService
    {


        /// <summary>
        /// Gets the configured table entries for a given JDBC connection url
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="refDbConnect"></param>
        /// <returns></returns>
        public List<string> GetTablesByConnectionRef(IXmlDocument xmlDocument, string refDbConnect)
        {
            // Null document or empty reference returns an empty list rather than throwing.
            if (xmlDocument == null || string.IsNullOrEmpty(refDbConnect)) return new List<string>();

            // The connection reference is concatenated into the XPath unescaped, so a quote
            // character in it changes the query.
            return xmlDocument
                .EvaluateXPath(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaJdbcService.E1") + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_TABLES_TABLE + Localisation.@For(@".XmlM.Bralemex.BralemexSchemaJdbcService.E2") + BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT + Localisation.@For(@".XmlM.Bralemex.BralemexSchemaJdbcService.E3") + refDbConnect + Localisation.@For(@".XmlM.Bralemex.BralemexSchemaJdbcService.E4"))
                .Where(it => it.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME))
                .Select(it => it.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME))
                .Where(it => !string.IsNullOrEmpty(it))
                .Distinct().ToList();
        }


        /// <summary>
        /// Checks if a given Element is a Bralemex table
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public bool IsTable(string elementName)
        {
            // Exact, case-sensitive name comparison.
            return string.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE);
        }

        /// <summary>
        /// Gets the url of the database connection element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public string GetJdbcTableConnectionUrl(IXmlElement element)
        {
            // The URL comes from the connection element whose id the element references.
            string refDbConnect = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT);
            var findRefDbConnectionQuery = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DBCONNECT ?? Localisation.@For(@".XmlM.Bralemex.BralemexSchemaJdbcService.E5");
            var refDbConnection = element.OwnerDocument.EvaluateXPathSingleElement(findRefDbConnectionQuery + XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_ID_DBCONNECT + XmlXpathHelper.EQUALS + refDbConnect + XmlXpathHelper.CLOSE_BRACKET);
            // Null when no connection element exists; a missing URL attribute does not throw.
            return refDbConnection?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_URL);
        }

        /// <summary>
        /// Retrieve the table name (if available). Attention: If the element is not a table, it may return the name of the databases host or schema in some cases!!!
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public string GetJdbcTableName(IXmlElement element)
        {
            // Null at the root ends the upward search.
            if (element == null) { return null; }
            if (!string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE))
            {
                // Climbs ancestors until a table element is found, so any descendant of a table
                // resolves to that table's name.
                return GetJdbcTableName(element.Parent);
            }
            else
            {
                // Returns the technical name, or whatever GetAttribute yields when it is missing,
                // without throwing.
                return element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME);
            }
        }

    }
}
