/*
 * Wraps a layer or JDBC table element for display in the integration wizard and works out its
 * display name and URL once, in the constructor. If BralemexSchemaJdbcService recognises the layer
 * element's name as a table, both values come from the table element: its JDBC table name and its
 * connection URL. Otherwise the name is the mapping element's layer identifier attribute and the
 * URL is the service URL passed in. A null identifier or URL becomes an empty string.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
	public class Datasource
	{
		public IXmlElement Element { get; set; }

		public string Name { get; set; }

		public string Url { get; set; }

		/// <summary>
		/// Built on each read, so a Name of "Roads" and a Url of "x" give "Roads (x)".
		/// </summary>
		public string ToolTip => Name + " (" + Url + ")";

		public Datasource(string serviceUrl, IXmlElement mappingElement, IXmlElement layerElement)
		{
			Element = layerElement;
			Name = GetLayerName(mappingElement, layerElement);
			Url = GetDatasourceUrl(serviceUrl, layerElement);
		}

		private string GetLayerName(IXmlElement mappingElement, IXmlElement layerElement)
		{
			BralemexSchemaJdbcService bralemexSchemaJdbcService = new BralemexSchemaJdbcService();
			BralemexSchemaJdbcService bralemexSchemaJdbcService2 = bralemexSchemaJdbcService;
			// A null layer element reaches IsTable as a null name, and the code then takes the
			// layer branch.
			if (bralemexSchemaJdbcService2.IsTable(layerElement?.Name))
			{
				bralemexSchemaJdbcService2 = new BralemexSchemaJdbcService();
				return bralemexSchemaJdbcService2.GetJdbcTableName(layerElement);
			}
			return mappingElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER) ?? "";
		}

		private string GetDatasourceUrl(string layerServiceUrl, IXmlElement layerElement)
		{
			BralemexSchemaJdbcService bralemexSchemaJdbcService = new BralemexSchemaJdbcService();
			BralemexSchemaJdbcService bralemexSchemaJdbcService2 = bralemexSchemaJdbcService;
			if (bralemexSchemaJdbcService2.IsTable(layerElement?.Name))
			{
				bralemexSchemaJdbcService2 = new BralemexSchemaJdbcService();
				return bralemexSchemaJdbcService2.GetJdbcTableConnectionUrl(layerElement);
			}
			return layerServiceUrl ?? "";
		}
	}
}
