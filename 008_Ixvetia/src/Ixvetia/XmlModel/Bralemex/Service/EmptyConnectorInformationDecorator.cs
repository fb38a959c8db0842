/*
 * Implements IConnectorInformationDecorator with fixed results that never consult any connector,
 * map or layer. Every list is new and empty, every string is empty, connection and index checks
 * return false, and layer-kind checks return null. The members share no state, so they can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class EmptyConnectorInformationDecorator : IConnectorInformationDecorator
    {
        /// <inheritDoc/>
        public List<Tuple<BaseLayer, Map>> GetAllMappedLayers()
        {
            // A fresh list is built on each call, so a caller that adds to the result does not
            // change what later calls return.
            return new List<Tuple<BaseLayer, Map>>();
        }

        /// <inheritDoc/>
        public List<string> GetConnectorInstanceConnectedMapNames(Guid connectorInstanceId)
        {
            return new List<string>();
        }

        /// <inheritDoc/>
        public Tuple<double?[], double?[], double?[], double?[], double?[]> GetExtent(string mapServiceId, bool synchroniseMapExtentFirst)
        {
            // All five arrays have zero length rather than being null, so callers can read Length
            // or iterate without null checks; the service id and the synchronise flag are ignored.
            return new Tuple<double?[], double?[], double?[], double?[], double?[]>(new double?[] { }, new double?[] { }, new double?[] { }, new double?[] { }, new double?[] { });
        }

        /// <inheritDoc/>
        public string GetFieldAliasName(string layerElementName, string layerId, string jdbcTableId, string field)
        {
            // Returns an empty string rather than null, whatever the arguments.
            return string.Empty;
        }

        /// <inheritDoc/>
        public string GetFieldError(string layerElementName, string layerId, string jdbcTableId, string field)
        {
            return string.Empty;
        }

        /// <inheritDoc/>
        public List<string> GetFields(string layerElementName, string layerId, string jdbcServiceId, bool showShapeFields)
        {
            return new List<string>();
        }

        /// <inheritDoc/>
        public List<string> GetWfsFeatureTypes(string serviceId, string namespaceOfType)
        {
            return new List<string>();
        }

        /// <inheritDoc/>
        public bool HasFieldIndex(string layerElementName, string layerId, string jdbcTableId, string field)
        {
            // No field is ever reported as indexed.
            return false;
        }

        /// <inheritDoc/>
        public bool IsConnectorInstanceConnected(Guid connectorInstanceId)
        {
            return false;
        }

        /// <inheritDoc/>
        public bool IsLayerConnected(string layerElementName, string layerID, string jdbcServiceId, out string message)
        {
            // The out message must be assigned before the method returns, so it is set to empty
            // alongside the false result.
            message = string.Empty;
            return false;
        }

        /// <inheritDoc/>
        public bool? IsLayerGroupLayer(IProjectConfiguration projectConfiguration, string refID, bool addAnnotationLayer)
        {
            // Null rather than true or false leaves the layer kind undetermined for every refID.
            return null;
        }

        /// <inheritDoc/>
        public bool? IsLayerNormalLayer(string refID, bool isWithoutAnnotationLayers = false)
        {
            return null;
        }

        /// <inheritDoc/>
        public bool IsMapServiceConnected(string mapServiceId, out string message)
        {
            message = string.Empty;
            return false;
        }
    }
}
