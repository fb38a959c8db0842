using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XsdModel;
using Ixvetia.ArcGisApi.Model;
using System;
using System.Collections.Generic;


namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Decorates the connector informations with bralemex informations.
    /// </summary>
    public interface IConnectorInformationDecorator
    {
        /// <summary>
        /// Get all nominated maps based on connector instance guid.
        /// </summary>
        /// <param name="connectorInstanceId">The connector instance guid.</param>
        /// <returns>The nominated maps.</returns>
        List<String> GetConnectorInstanceConnectedMapNames(Guid connectorInstanceId);
        /// <summary>
        /// Get the map extent.
        /// </summary>
        /// <param name="mapServiceId">The web map service id</param>
        Tuple<double?[], double?[], double?[], double?[], double?[]> GetExtent(string mapServiceId, bool synchroniseMapExtentFirst);
        /// <summary>
        /// Says whether a connector instance is connected, keyed by its guid.
        /// </summary>
        bool IsConnectorInstanceConnected(Guid connectorInstanceId);
        /// <summary>
        /// A layer is found by element name and layer id, or through a table id when it comes from
        /// a JDBC service.
        /// </summary>
        string GetFieldAliasName(string layerElementName, string layerId, string jdbcTableId, string field);
        bool HasFieldIndex(string layerElementName, string layerId, string jdbcTableId, string field);
        /// <summary>
        /// Gives the problem with a field as text for use in missing-field warnings.
        /// </summary>
        string GetFieldError(string layerElementName, string layerId, string jdbcTableId, string field);
        /// <summary>
        /// Shape fields are left out unless showShapeFields is true.
        /// </summary>
        List<string> GetFields(string layerElementName, string layerId, string jdbcServiceId, bool showShapeFields);
        List<string> GetWfsFeatureTypes(string serviceId, string namespaceOfType);
        /// <summary>
        /// On failure, message holds the reason to show next to the layer.
        /// </summary>
        bool IsLayerConnected(string layerElementName, string layerID, string jdbcServiceId, out string message);

        bool IsMapServiceConnected(string mapServiceId, out string message);

        // return true if IsLayerConnected return true and is not a group layer
        bool? IsLayerNormalLayer(string refID, bool isWithoutAnnotationLayer = false);

        //  if IsLayerConnected return true and is  a group layer
        //  if bool is true the the only has a group layer and no valid connection
        //  if bool is false the the group layer has min one valid connection to a normal layer
        bool? IsLayerGroupLayer(IProjectConfiguration projectConfiguration, string refID, bool allowAnnotationLayer);
        
        /// <summary>
        /// Pairs each mapped layer with the map it belongs to.
        /// </summary>
        List<Tuple<BaseLayer, Map>> GetAllMappedLayers();
    }
}
