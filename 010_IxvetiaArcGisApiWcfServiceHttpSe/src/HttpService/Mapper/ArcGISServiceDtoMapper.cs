/*
 * Fills an existing Map from an ArcGIS service description. It sets the description text, version,
 * spatial reference, extents, units, tile flag and capabilities, then appends the mapped layers,
 * feature layers and tables. Parent links come from a registry dictionary that MapLayerOrTable
 * fills and SetParentLayerIds reads. Depth-first numbering is refreshed last, after every layer
 * has been added.
 */
using System;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Service;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper
{
    public class ArcGISServiceDtoMapper
    {
        public void MapArcGISServiceToMap(Map map, ArcGisServiceDto response, Func<string, Guid> idByUriGenerator)
        {
            // When both texts are present they are joined with a newline; otherwise whichever one
            // is non-empty is used, and Description is taken even if it is also empty.
            if (!string.IsNullOrEmpty(response.Description) && !string.IsNullOrEmpty(response.ServiceDescription))
            {
                map.HttpDescription = response.Description + "\n" + response.ServiceDescription;
            }
            else if (string.IsNullOrEmpty(response.ServiceDescription))
            {
                map.HttpDescription = response.Description;
            }
            else
            {
                map.HttpDescription = response.ServiceDescription;
            }

            map.Version = response.Version;
            // Wkid falls back to 0 when the response has no spatial reference.
            map.SpatialReference = new ArcGisApi.Model.Additional.SpatialReference { Wkid = response?.SpatialReference?.Wkid ?? 0, Wkt = response?.SpatialReference?.Wkt };
            // The full extent seeds both the fixed bounds and the current view bounds.
            map.XMax = map.CurrentXMax = response?.FullExtent?.Xmax;
            map.YMax = map.CurrentYMax = response?.FullExtent?.Ymax;
            map.XMin = map.CurrentXMin = response?.FullExtent?.Xmin;
            map.YMin = map.CurrentYMin = response?.FullExtent?.Ymin;
            // Each initial coordinate falls back on its own to the full extent, so a missing
            // InitialExtent.Xmax with a full Xmax of 500 gives InitialXMax 500.
            map.InitialXMax = response?.InitialExtent?.Xmax == null ? map.XMax : response?.InitialExtent?.Xmax;
            map.InitialYMax = response?.InitialExtent?.Ymax == null ? map.YMax : response?.InitialExtent?.Ymax;
            map.InitialXMin = response?.InitialExtent?.Xmin == null ? map.XMin : response?.InitialExtent?.Xmin;
            map.InitialYMin = response?.InitialExtent?.Ymin == null ? map.YMin : response?.InitialExtent?.Ymin;
            map.Units = GetEsriUnits(response?.LengthUnit);
            map.HasHttpTileInfo = response?.TileInfo != null;
            map.HttpCapabilities = response?.SupportedCapabilities?.Select(c => c.ToString()).ToArray();
            // Maps each layer to a parent reference string; it is filled during the layer mapping
            // below and must be complete before parent ids are resolved.
            var parentIdRegistry = new System.Collections.Generic.Dictionary<BaseLayer, string>();
            response?.Layers?.Select(layer => new ArcGisLayerMapper().MapLayerOrTable(map, response?.Layers, layer, idByUriGenerator, parentIdRegistry))?.ToList()?.ForEach((layer) => { map.Layers.Add(layer); });
            // This runs over every layer in map.Layers, including any present before this call,
            // but before feature layers and tables are appended, so those skip parent resolution.
            map.Layers.ForEach(l => new ArcGisLayerMapper().SetParentLayerIds(l, map.Layers, parentIdRegistry));
            response?.FeatureLayers?.Select(layer => new ArcGisLayerMapper().MapLayerOrTable(map, response?.FeatureLayers, layer, idByUriGenerator))?.ToList()?.ForEach((layer) => { map.Layers.Add(layer); });
            response?.Tables?.Select(table => new ArcGisLayerMapper().MapLayerOrTable(map, table, idByUriGenerator))?.ToList()?.ForEach((layer) => { map.Layers.Add(layer); });
            map.GPTasks = response?.Tasks?.ToArray();
            // Runs last so the numbering covers the layers, feature layers and tables added above.
            map.UpdateLayerDepthFirstNr(false);
        }

        /// <summary>
        /// Translates the DTO unit to the same-named EsriUnits value and returns null when no unit
        /// is given.
        /// </summary>
        private EsriUnits? GetEsriUnits(ArcGisServiceDto.LengthUnitEnum? lengthUnit)
        {
            if (lengthUnit.HasValue)
            {
                switch (lengthUnit)
                {
                    case ArcGisServiceDto.LengthUnitEnum.EsriMeters: return EsriUnits.esriMeters;
                    case ArcGisServiceDto.LengthUnitEnum.EsriCentimeters: return EsriUnits.esriCentimeters;
                    case ArcGisServiceDto.LengthUnitEnum.EsriUnknownUnits: return EsriUnits.esriUnknownUnits;
                    case ArcGisServiceDto.LengthUnitEnum.EsriInches: return EsriUnits.esriInches;
                    case ArcGisServiceDto.LengthUnitEnum.EsriPoints: return EsriUnits.esriPoints;
                    case ArcGisServiceDto.LengthUnitEnum.EsriFeet: return EsriUnits.esriFeet;
                    case ArcGisServiceDto.LengthUnitEnum.EsriYards: return EsriUnits.esriYards;
                    case ArcGisServiceDto.LengthUnitEnum.EsriMiles: return EsriUnits.esriMiles;
                    case ArcGisServiceDto.LengthUnitEnum.EsriNauticalMiles: return EsriUnits.esriNauticalMiles;
                    case ArcGisServiceDto.LengthUnitEnum.EsriMillimeters: return EsriUnits.esriMillimeters;
                    case ArcGisServiceDto.LengthUnitEnum.EsriKilometers: return EsriUnits.esriKilometers;
                    case ArcGisServiceDto.LengthUnitEnum.EsriDecimalDegrees: return EsriUnits.esriDecimalDegrees;
                    case ArcGisServiceDto.LengthUnitEnum.EsriDecimeters: return EsriUnits.esriDecimeters;
                    case ArcGisServiceDto.LengthUnitEnum.EsriUnitsLast: return EsriUnits.esriUnitsLast;
                }
                // Reached for any defined or cast value not listed above, so a new DTO unit needs
                // a case here.
                throw new NotImplementedException(string.Format("GetEsriUnits(): {0} is not mapped yet.", lengthUnit));
            }
            return null;
        }
    }
}
