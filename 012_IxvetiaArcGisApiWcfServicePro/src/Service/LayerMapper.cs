/*
 * Converts ArcGIS Pro layers into model layers, filling path, names, URI, ID and parent ID, then
 * copying data from the layer's CIM definition. GetLayerAsync and GetLayer follow the same steps.
 * The async one reads the definition inside QueuedTask.Run, while the other reads it on the
 * calling thread. Annotation layers are expanded into their sublayers, each built with the
 * annotation model as parent. GetParentLayer walks the Parent chain that GetLayerTotalPath uses
 * for root-first name paths, and the color and symbol helpers format selection symbols as strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;
using Map = ArcGIS.Desktop.Mapping.Map;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Service
{
	public partial class LayerMapper
	{
		private readonly ILog _Logger = new DefaultLoggerAdapter(typeof(LayerMapper));

		/// <summary>
		/// Recurses one parent at a time, so the result runs from the outermost layer down; e.g.
		/// Roads inside group Transport gives [Transport, Roads].
		/// </summary>
		public List<string> GetLayerTotalPath(Layer layer)
		{
			var parentLayer = this.GetParentLayer(layer, layer);
			var result = new List<string>();
			if (parentLayer != null)
			{
				result.AddRange(this.GetLayerTotalPath(parentLayer));
			}

			result.Add(layer.Name);

			return result;
		}

		/// <summary>
		/// Passing the same layer twice returns its direct parent layer, or null when it sits
		/// directly in a map. With onlyRootParent it climbs to the topmost layer below the map,
		/// returning null if the start layer is itself topmost.
		/// </summary>
		public Layer GetParentLayer(Layer firstArcgisLayer, Layer currentArcgisLayer, bool onlyRootParent = false)
		{
			if (currentArcgisLayer.Parent is null || currentArcgisLayer.Parent is Map)
			{
				return firstArcgisLayer == currentArcgisLayer ? null : currentArcgisLayer;
			}
			else if (currentArcgisLayer.Parent is ArcGIS.Desktop.Mapping.GroupLayer)
			{
				var parentLayer = (ArcGIS.Desktop.Mapping.GroupLayer)(currentArcgisLayer.Parent);
				if (onlyRootParent)
				{
					return this.GetParentLayer(firstArcgisLayer, parentLayer, onlyRootParent);
				}
				else
				{
					return parentLayer;
				}
			}
			else if (currentArcgisLayer.Parent is CompositeLayer)
			{
				var parentLayer = (CompositeLayer)(currentArcgisLayer.Parent);
				if (onlyRootParent)
				{
					return this.GetParentLayer(firstArcgisLayer, parentLayer, onlyRootParent);
				}
				else
				{
					return parentLayer;
				}
			}
			else if (currentArcgisLayer.Parent is ArcGIS.Desktop.Mapping.AnnotationLayer)
			{
				var parentLayer = (ArcGIS.Desktop.Mapping.AnnotationLayer)(currentArcgisLayer.Parent);
				if (onlyRootParent)
				{
					return this.GetParentLayer(firstArcgisLayer, parentLayer, onlyRootParent);
				}
				else
				{
					return parentLayer;
				}
			}

			// Any other parent type is an error rather than being treated as the root.
			throw new ApiException("Unknown layer type " + currentArcgisLayer.Parent.GetType().Name + " of parent of layer " + currentArcgisLayer.Name + ".", "UNKNOWN_LAYER_TYPE");
		}

		/// <summary>
		/// Sublayers of an annotation layer are added to the result before the annotation layer
		/// itself. An annotation sublayer reached without a parent yields an empty list, so it is
		/// only emitted through its annotation layer.
		/// </summary>
		public async Task<List<BaseLayer>> GetLayerAsync(IMessageHandler messageHandler, Layer arcgIsLayer, Func<string, Guid> getIDByUri, BaseLayer parentLayer = null)
		{
			List<BaseLayer> result = new List<BaseLayer>();
			try
			{
				var layer = new LayerFactory().GetModelLayerFromArcGisLayer(messageHandler, arcgIsLayer);
				if (layer is Ixvetia.ArcGisApi.Model.AnnotationLayer)
				{
					layer.TotalPath = this.GetLayerTotalPath(arcgIsLayer);
					foreach (var subLayer in (arcgIsLayer as ArcGIS.Desktop.Mapping.AnnotationLayer).Layers)
					{
						List<BaseLayer> subLayerModels = await this.GetLayerAsync(messageHandler, subLayer, getIDByUri, layer);
						result.AddRange(subLayerModels);
					}
				}
				else if (layer is Ixvetia.ArcGisApi.Model.AnnotationSubLayer && parentLayer == null)
				{
					return result;
				}

				if (parentLayer == null)
				{
					layer.TotalPath = this.GetLayerTotalPath(arcgIsLayer);
				}
				else
				{
					// Under a parent, the path is the parent's path plus this name, copied so the
					// two lists are not shared.
					layer.TotalPath = new List<string>(parentLayer.TotalPath);
					layer.TotalPath.Add(arcgIsLayer.Name);
				}

				layer.DisplayName = arcgIsLayer.Name;
				layer.MapName = arcgIsLayer.Map.Name;
				layer.Uri = arcgIsLayer.URI;
				// getIDByUri supplies the model ID from the layer URI; the parent ID comes from
				// the already built parent model.
				layer.Id = getIDByUri(arcgIsLayer.URI);
				layer.ParentLayerId = parentLayer?.Id;

				// The definition is read and mapped inside QueuedTask.Run, which is awaited before
				// the layer is added.
				await QueuedTask.Run(() =>
				{
					CIMBaseLayer cimBaseLayer = arcgIsLayer.GetDefinition();
					if (cimBaseLayer != null)
					{
						this.SetModelLayerFromArcGisCimLayerInformation(cimBaseLayer, layer, arcgIsLayer);
					}
				});

				result.Add(layer);
			}
			catch (Exception e)
			{
				// Any failure is reported and swallowed. The returned list may hold sublayers
				// added before the failure, but not this layer.
				messageHandler.ShowMessage("GetLayer(): Exception thrown: " + e.Message, MessageType.ERROR, repeat: false);
			}

			return result;
		}

		/// <summary>
		/// Synchronous counterpart of GetLayerAsync with the same steps, reading the CIM definition
		/// on the caller's thread.
		/// </summary>
		public List<BaseLayer> GetLayer(IMessageHandler messageHandler, Layer arcgIsLayer, Func<string, Guid> getIDByUri, BaseLayer parentLayer = null)
		{
			List<BaseLayer> result = new List<BaseLayer>();
			try
			{
				var layer = new LayerFactory().GetModelLayerFromArcGisLayer(messageHandler, arcgIsLayer);
				if (layer is Ixvetia.ArcGisApi.Model.AnnotationLayer)
				{
					layer.TotalPath = this.GetLayerTotalPath(arcgIsLayer);
					foreach (var subLayer in (arcgIsLayer as ArcGIS.Desktop.Mapping.AnnotationLayer).Layers)
					{
						List<BaseLayer> subLayerModels = this.GetLayer(messageHandler, subLayer, getIDByUri, layer);
						result.AddRange(subLayerModels);
					}
				}
				else if (layer is Ixvetia.ArcGisApi.Model.AnnotationSubLayer && parentLayer == null)
				{
					return result;
				}

				if (parentLayer == null)
				{
					layer.TotalPath = this.GetLayerTotalPath(arcgIsLayer);
				}
				else
				{
					layer.TotalPath = new List<string>(parentLayer.TotalPath);
					layer.TotalPath.Add(arcgIsLayer.Name);
				}

				layer.DisplayName = arcgIsLayer.Name;
				layer.MapName = arcgIsLayer.Map.Name;
				layer.Uri = arcgIsLayer.URI;
				layer.Id = getIDByUri(arcgIsLayer.URI);
				layer.ParentLayerId = parentLayer?.Id;

				CIMBaseLayer cimBaseLayer = arcgIsLayer.GetDefinition();
				if (cimBaseLayer != null)
				{
					this.SetModelLayerFromArcGisCimLayerInformation(cimBaseLayer, layer, arcgIsLayer);
				}

				result.Add(layer);
			}
			catch (Exception e)
			{
				messageHandler.ShowMessage("GetLayer(): Exception thrown: " + e.Message, MessageType.ERROR, repeat: false);
			}

			return result;
		}

        /// <summary>
        /// Joins only the first three color values with commas, e.g. values 255, 0, 0 give
        /// "255,0,0"; a null color gives an empty string. Values needs at least three entries.
        /// </summary>
        private string CreateColorString(CIMColor color)
        {
            string result = "";
            if (color != null)
            {
                result += color.Values[0].ToString();
                result += "," + color.Values[1].ToString();
                result += "," + color.Values[2].ToString();
            }
            return result;
        }

        /// <summary>
        /// Returns null when either argument is null. The selection color, not the symbol's own
        /// color, fills the color slots. Points give angle, size and color; lines give size and
        /// color; polygons give color, outline color and size.
        /// </summary>
        private string[] GetSymbolStrings(CIMSymbolReference symSelection, CIMColor selectionColor)
        {
            if (symSelection == null || selectionColor == null)
                return null;

            string[] symbolSelectionStrings = null;

            var symSelPoint = symSelection.Symbol as CIMPointSymbol;
            var symSelLine = symSelection.Symbol as CIMLineSymbol;
            var symSelPoly = symSelection.Symbol as CIMPolygonSymbol;

            if (symSelPoint != null)
            {
                var angleSel = symSelPoint.Angle;
                var sizeSel = symSelPoint.GetSize();
                symbolSelectionStrings = new string[] { angleSel.ToString(), sizeSel.ToString(), (selectionColor.Values is null ? "" : this.CreateColorString(selectionColor)) };
            }
            else if (symSelLine != null)
            {
                var sizeSel = symSelLine.GetSize();
                symbolSelectionStrings = new string[] { sizeSel.ToString(), (selectionColor.Values is null ? "" : this.CreateColorString(selectionColor)) };
            }
            else if (symSelPoly != null)
            {
                var sizeSel = symSelPoly.GetSize();
                var outlineColSel = symSelPoly.GetOutlineColor();
                if (outlineColSel != null)
                {
                    // A polygon symbol without an outline color leaves the result null.
                    symbolSelectionStrings = new string[] { (selectionColor.Values is null ? "" : this.CreateColorString(selectionColor)), (outlineColSel.Values is null ? "" : this.CreateColorString(outlineColSel)), sizeSel.ToString() };
                }
            }
            return symbolSelectionStrings;
        }
    }
}
