using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Service
{
	public partial class LayerMapper
	{
		/// <summary>
		/// Copies what the CIM definition of a Pro layer holds into the model layer: visibility and service layer id of
		/// every layer; for a feature layer also its data source, its fields and its selection colour and symbol.
		/// Runs where the callers read the definition, on the main CIM thread.
		/// </summary>
		private void SetModelLayerFromArcGisCimLayerInformation(CIMBaseLayer cimBaseLayer, BaseLayer layer, Layer arcGisLayer)
		{
			layer.Visibility = cimBaseLayer.Visibility;
			layer.ServiceLayerId = cimBaseLayer.ServiceLayerID;

			var cimFeatureLayer = cimBaseLayer as CIMBasicFeatureLayer;
			var featureLayer = layer as Model.FeatureLayer;
			var proFeatureLayer = arcGisLayer as ArcGIS.Desktop.Mapping.FeatureLayer;
			if (cimFeatureLayer == null || featureLayer == null || proFeatureLayer == null)
			{
				return;
			}

			featureLayer.SelectionColor = this.CreateColorString(cimFeatureLayer.SelectionColor);
			featureLayer.SelectionSymbol = this.GetSymbolStrings(cimFeatureLayer.SelectionSymbol, cimFeatureLayer.SelectionColor);

			// Like a standalone table, the data source starts with the dataset name and the data connection appends the
			// workspace part.
			var featureClass = proFeatureLayer.GetFeatureClass();
			featureLayer.DataSource = $"{featureClass?.GetName() ?? arcGisLayer.Name};";
			var dataConnection = cimFeatureLayer.FeatureTable?.DataConnection;
			if (dataConnection != null)
			{
				new DataSourceMapperService().SetDataSource(featureLayer, dataConnection);
			}

			var featureClassDefinition = featureClass?.GetDefinition();
			if (featureClassDefinition != null)
			{
				new FieldMapperService().SetFieldInfo(featureLayer, featureClassDefinition.GetFields(), proFeatureLayer.GetFieldDescriptions(), proFeatureLayer, featureClassDefinition);
			}
		}
	}
}
