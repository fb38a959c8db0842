/*
 * Lists the table names tied to one database connection and builds DataSource objects from the
 * connection definitions in an XML document. It also tests element names for the single-connection
 * and connections-container elements. Each method reads the document independently, and none keeps
 * state between calls.
 */
using System.Collections.Generic;
using Ixvetia.XmlModel.Bralemex.Model.ModelShortcuts;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaDbConnectService
    {
        public List<string> GetXmlTableTechnicalNames(IXmlDocument document, string idDbConnect)
        {
            var xmlTableTechnicalNames = new List<string>();
            // idDbConnect is formatted into the constant pattern, and the result is evaluated as
            // an XPath query on the document.
            var xmlTables = document.EvaluateXPath(
                string.Format(LA.FORMAT_XMLTABLE_BY_DBCONNECT_GET_XMLTABLETECHINALNAMES_XPATH_WITH_ParamName, idDbConnect),
                null);
            foreach (var xmlTable in xmlTables)
            {
                var xmlTableTechnicalName = xmlTable.GetAttribute(LA.ATTR_GENERICHAS_NAME, false);
                // Matched tables with a missing or empty name attribute are skipped, so the list
                // can be shorter than the match count. Duplicate names are kept.
                if (!string.IsNullOrEmpty(xmlTableTechnicalName))
                {
                    xmlTableTechnicalNames.Add(xmlTableTechnicalName);
                }
            }
            return xmlTableTechnicalNames;
        }

        public List<DataSource> GetXmlDataSourceList(IXmlDocument document)
        {
            var dataSourceList = new List<DataSource>();
            var dbConnects = document.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DBCONNECTS);
            // With no connections container, callers get an empty list rather than null.
            if (dbConnects == null)
                return dataSourceList;
            // Every direct child becomes a DataSource whatever its element name, since nothing
            // filters the children here.
            foreach (var xmlDBConnect in dbConnects.Children)
            {
                var dataSource = new DataSource();
                dataSource.User = xmlDBConnect.GetAttribute(LA.ATTR_SEARCH_USER, false);
                dataSource.Url = xmlDBConnect.GetAttribute(LA.ATTR_SEARCH_DATABASE, false);
                dataSource.Id = xmlDBConnect.GetAttribute(LA.ATTR_SEARCH_ID, false);
                dataSourceList.Add(dataSource);
            }
            return dataSourceList;
        }

        /// <summary>
        /// element must not be null, because its Name is read with no check. Both name tests are
        /// exact, case-sensitive string comparisons.
        /// </summary>
        public bool IsDbConnectElement(IXmlElement element)
        {
            return BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECT.Equals(element.Name);
        }

        public bool IsDbConnectsElement(IXmlElement element)
        {
            return BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECTS.Equals(element.Name);
        }
    }
}
