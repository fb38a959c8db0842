/*
 * Chooses the model layer class for an ArcGIS Pro layer instance. Type checks run in order and the
 * first match wins, so a layer matching more than one check gets the earlier model. Raster and
 * image service layers share RasterLayer. Service layers, service sublayers and vector tile layers
 * map to UnknownLayer carrying the runtime type's short name, and anything unmatched keeps the
 * initial UnknownLayer.
 */
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
	public class LayerFactory
    {
		/// <summary>
		/// arcGisLayer must not be null, since its type is read while building the default model.
		/// Only the model type is chosen here; LayerMapper fills names, paths and IDs afterwards.
		/// </summary>
		public BaseLayer GetModelLayerFromArcGisLayer(IMessageHandler messageHandler, Layer arcGisLayer)
        {
            // Fallback result when no branch below replaces it.
            BaseLayer layerModel = new UnknownLayer()
            {
                Type = arcGisLayer.GetType()?.Name,
            };

            if (arcGisLayer is ArcGIS.Desktop.Mapping.AnnotationLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.AnnotationLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.AnnotationSubLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.AnnotationSubLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.FeatureLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.FeatureLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.GroupLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.GroupLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.RasterLayer || arcGisLayer is ImageServiceLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.RasterLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.TiledServiceLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.TiledServiceLayer();
            }
            else if (arcGisLayer is ArcGIS.Desktop.Mapping.MosaicLayer)
            {
                layerModel = new Ixvetia.ArcGisApi.Model.MosaicLayer();
            }
            else if (arcGisLayer is DynamicServiceLayer)
            {
                layerModel = new UnknownLayer()
                {
                    Type = arcGisLayer?.GetType()?.Name,
                };
            }
            else if (arcGisLayer is ServiceCompositeSubLayer)
            {
                layerModel = new UnknownLayer()
                {
                    Type = arcGisLayer?.GetType()?.Name,
                };
            }
            else if (arcGisLayer is ServiceSubLayer)
            {
                layerModel = new UnknownLayer()
                {
                    Type = arcGisLayer?.GetType()?.Name,
                };
            }
            else if (string.Equals(arcGisLayer?.GetType().ToString(), "ArcGIS.Desktop.Mapping.VectorTileLayer"))
            {
                layerModel = new UnknownLayer()
                {
                    Type = arcGisLayer?.GetType()?.Name,
                };
            }
            else
            {
                // Unknown types are reported only in dev configuration, as a debug message with
                // repeat turned off; the fallback is returned either way.
                if (Configuration.IsDev)
                {
                    messageHandler.ShowMessage($"Layer {arcGisLayer.Name} has unknown type: {arcGisLayer.GetType()}", MessageType.DEBUG, repeat: false);
                }
            }

            return layerModel;
        }
    }
}
