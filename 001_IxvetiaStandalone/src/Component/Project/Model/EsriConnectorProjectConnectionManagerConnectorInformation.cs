/*
 * Answers questions about which Esri connector services, maps, layers and fields are connected,
 * using the connection mappings of the manager passed into the constructor. Each query reads
 * EsriConnectionsThreadSafeCopy and scans it in order, and most stop at the first mapping that
 * knows the layer, field or service, so the order of mappings decides which answer wins. GetExtent
 * is the one method here that opens a WCF client itself, and it can first synchronise the map
 * extent. Failures come back as out or ref error messages, as null meaning "cannot determine", or,
 * from GetExtent, as an ApiException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;


namespace Ixvetia.Standalone.Component.Project.Model
{
  /// <summary>
  /// Keeps no state beyond the manager reference, so every answer reflects the connections the
  /// manager holds at the moment of the call.
  /// </summary>
  public class EsriConnectorProjectConnectionManagerConnectorInformation : IConnectorInformationDecorator
  {
    private EsriConnectorProjectConnectionManager _Manager;

    public EsriConnectorProjectConnectionManagerConnectorInformation(EsriConnectorProjectConnectionManager manager)
    {
      _Manager = manager;
    }

    public bool IsConnectorInstanceConnected(Guid connectorInstanceId)
    {
      // Matches on the WCF connection's instance GUID, so one mapping served by that connector
      // instance is enough for it to count as connected.
      return _Manager.EsriConnectionsThreadSafeCopy.Any((e) => connectorInstanceId.Equals(e.WcfConnection.InstanceGuid));
    }

    public List<string> GetConnectorInstanceConnectedMapNames(Guid connectorInstanceId)
    {
      // Several mappings of one instance can share a map, so Distinct keeps each name once:
      // mappings on maps "A", "A" and "B" give ["A", "B"].
      return _Manager.EsriConnectionsThreadSafeCopy
          .Where((e) => connectorInstanceId.Equals(e.WcfConnection.InstanceGuid))
          .Select((e) => e.MapName).Distinct().ToList();
    }

    /// <summary>
    /// Axis-aligned bounding box:
    /// 0 = Min Lat (Y),
    /// 1 = Min Lon (X),
    /// 2 = Min ALT (Z),
    /// 3 = Max Lat (Y),
    /// 4 = Max Lon (X),
    /// 5 = Max ALT (Z),
    /// </summary>
    /// <param name="mapServiceId"></param>
    /// <param name="synchroniseMapExtentFirst"></param>
    /// <returns></returns>
    public Tuple<double?[], double?[], double?[], double?[], double?[]> GetExtent(string mapServiceId, bool synchroniseMapExtentFirst)
    {
      // Every path that does not return the extents ends in the ApiException below, carrying
      // whatever message was set here.
      string errorMessage = "";

      if (_Manager.EsriConnectionsThreadSafeCopy.Any((ec) => string.Equals(ec.ProjectServiceID, mapServiceId)))
      {
        // Only the first mapping with this service id is used, even if several share it.
        var c = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault((ec) => string.Equals(ec.ProjectServiceID, mapServiceId));
        var map = c.Map;
        if (synchroniseMapExtentFirst)
        {
          // Replaces only the local map with a freshly fetched map after the extent is
          // synchronised; c.Map itself is left as it was.
          WcfHelper.Using(c.WcfConnection.GetNewMapServiceClient(), (client) =>
          {
            client.SynchroniseMapExtent();
            map = client.GetOpenedMapById(c.MapId, false);
          }, null, 2);
        }
        
        // Extents are returned only when the mapping has no error. The tuple holds full, initial
        // and current extents, then two more: non-HTTP connections get the current extent for
        // both, and HTTP connections get initial and full. Each value is rounded using the map's
        // units.
        if (c != null && map != null && string.IsNullOrEmpty(c.ErrorMessage))
        {
          // Note: The map bounds are expected as (ymin, xmin), (ymax, xmax) to match all other gis services
          return new Tuple<double?[], double?[], double?[], double?[], double?[]>(
            map.FullExtent.Select((v)=> new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray(),
            map.InitialExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray(),
            map.CurrentExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray(),
            !c.IsHttpConnection ? map.CurrentExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray() : map.InitialExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray(),
            !c.IsHttpConnection ? map.CurrentExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray() : map.FullExtent.Select((v) => new BralemexSchemaProjectService().RoundExtentValue(map?.Units, v)).ToArray()
            );
        }
        else
        {
          // A null map with no mapping error reaches here too, so the exception can carry an empty
          // or null message.
          errorMessage = c?.ErrorMessage;
        }
      }
      else
      {
        // No mapping uses this service id.
        errorMessage = "Service not configured";
      }

      throw new ApiException(errorMessage);
    }

    public bool IsMapServiceConnected(string mapServiceId, out string errorMessage)
    {
      errorMessage = "";

      // An unknown service id returns false and leaves errorMessage empty.
      if (_Manager.EsriConnectionsThreadSafeCopy.Any((ec) => string.Equals(ec.ProjectServiceID, mapServiceId)))
      {
        // The service counts as connected when any one mapping with this id has no error;
        // otherwise the error of the first mapping with the id is reported.
        if (_Manager.EsriConnectionsThreadSafeCopy.Any((ec) => string.Equals(ec.ProjectServiceID, mapServiceId) && string.IsNullOrEmpty(ec.ErrorMessage)))
        {
          return true;
        }
        else
        {
          errorMessage = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault((ec) => string.Equals(ec.ProjectServiceID, mapServiceId))?.ErrorMessage;
        }
      }

      return false;
    }

    public string GetFieldAliasName(string layerElementName, string layerId, string jdbcTableId, string field)
    {
      // The profile setting skips the cache entirely and always returns the technical field name.
      if (_Manager.ConfigurationProfile.IsTechnicalFieldNamesUsedInsteadAlias)
      {
        return field;
      }
      string aliasName = null;
      // The first mapping holding a cache entry for the field decides, even when its alias is
      // empty; in that case the field name is returned instead.
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        var cacheEntry = esriConnectorProjectConnectionServiceMapping.GetFieldCacheEntry(layerElementName, layerId, jdbcTableId, field);
        if (cacheEntry != null)
        {
          aliasName = cacheEntry.Alias;
          break;
        }
      }

      if (!string.IsNullOrEmpty(aliasName))
      {
        return aliasName;
      }
      else
      {
        return field; // null can cause issues later where a parent class override is then not ignored
      }
    }

    public bool HasFieldIndex(string layerElementName, string layerId, string jdbcTableId, string field)
    {
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        var cacheEntry = esriConnectorProjectConnectionServiceMapping.GetFieldCacheEntry(layerElementName, layerId, jdbcTableId, field);
        if (cacheEntry != null)
        {
          // A cache entry with an error message also reports true, so fields in error count as
          // indexed; a field found in no mapping gives false.
          return cacheEntry.HasIndex || !string.IsNullOrEmpty(cacheEntry.ErrorMessage);
        }
      }

      return false;
    }

    public string GetFieldError(string layerElementName, string layerId, string jdbcTableId, string field)
    {
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        var cacheEntry = esriConnectorProjectConnectionServiceMapping.GetFieldCacheEntry(layerElementName, layerId, jdbcTableId, field);
        if (cacheEntry != null)
        {
          // A found field returns its entry's error message, which may be empty; only a field
          // missing from every mapping gets the localised not-found text.
          return cacheEntry.ErrorMessage;
        }
      }

      return GlobalisationHelper.LocaliseString("XML_ATTRIBUTE_ATTRIBUTE_NOT_FOUND");
    }

    public List<Tuple<BaseLayer, Map>> GetAllMappedLayers()
    {
      // Pairs each connected layer with the Map of its mapping, so one Map appears once per layer,
      // in snapshot order.
      return _Manager.EsriConnectionsThreadSafeCopy.SelectMany((c) =>
      {
        return c.TocMapping.GetConnectedEsriConnectorLayers().Select((l)=> new Tuple<BaseLayer, Map>(l, c.Map));
      }).ToList();
    }

    public bool? IsLayerNormalLayer(string layerId, bool isWithoutAnnotationLayer = false)
    {
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        var layer = esriConnectorProjectConnectionServiceMapping.TocMapping.GetEsriConnectorLayerFromLayerId(layerId);
        if (layer != null)
        {
          // Non-group layers are normal, and a group layer counts only when it is an annotation
          // layer and isWithoutAnnotationLayer is false: an annotation group layer gives true by
          // default and false with the flag set.
          return !layer.IsGroupLayer || (layer.IsAnnotationLayer && !isWithoutAnnotationLayer);
        }
      }

      return null; // Not connected project, cannot determine
    }

    /// <summary>
    /// Will only return False or Null if there is no connected service or the hosted layer information is unavailable
    /// As a last effort relies on the configuration XML model being available
    /// Will throw an exception when running AnnotationLayerGenerator
    /// </summary>
    /// <param name="projectConfiguration"></param>
    /// <param name="layerId"></param>
    /// <param name="allowAnnotationLayer"></param>
    /// <returns></returns>
    public bool? IsLayerGroupLayer(IProjectConfiguration projectConfiguration, string layerId, bool allowAnnotationLayer)
    {
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        var layer = esriConnectorProjectConnectionServiceMapping.TocMapping.GetEsriConnectorLayerFromLayerId(layerId);
        if (layer != null)
        {
          // A group layer counts unless it is an annotation layer while allowAnnotationLayer is
          // false; a layer found in any mapping always gives true or false.
          return layer.IsGroupLayer && (allowAnnotationLayer || !layer.IsAnnotationLayer);
        }
      }

      // The project XML is consulted only when no mapping knows the layer, and only a true result
      // from it is taken; false or null from the XML both become null.
      if (new BralemexSchemaGisServicesService().GetIsGroupLayerFromRefLayerId(projectConfiguration?.XmlModel?.XMLDocument, layerId, allowAnnotationLayer) == true)
      {
        return true;
      }
      else
      {
        return null; // Not connected project, cannot determine
      }
    }

    public List<string> GetWfsFeatureTypes(string serviceId, string namespaceOfType)
    {
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        if (string.Equals(esriConnectorProjectConnectionServiceMapping.ProjectServiceID, serviceId))
        {
          // The first mapping with this service id decides, listing identifiers of its WFS layers
          // whose namespace matches exactly.
          return esriConnectorProjectConnectionServiceMapping.Map.Layers.OfType<WfsLayer>().Where((l)=> string.Equals(l.Namespace, namespaceOfType)).Select((s)=>s.LayerIdentifier).ToList();
        }
      }

      return new List<string>();
    }

    public List<string> GetFields(string layerElementName, string layerId, string jdbcServiceId, bool showShapeFields)
    {
      var fields = new List<string>();
      foreach (var esriConnectorProjectConnectionServiceMapping in _Manager.EsriConnectionsThreadSafeCopy.ToList())
      {
        // The first mapping with a non-empty set of cache entries supplies the whole list; no such
        // mapping gives an empty list.
        var cacheEntries = esriConnectorProjectConnectionServiceMapping.GetFieldCacheEnties(layerElementName, layerId, jdbcServiceId);
        if (cacheEntries != null && cacheEntries.Count > 0)
        {
          // Shape fields are dropped unless showShapeFields is true.
          fields = cacheEntries.Where((x) => !x.IsAnyShapeField | showShapeFields).Select((x)=>x.Name).ToList();
          return fields;
        }
      }

      return fields;
    }

    public bool IsLayerConnected(string layerElementName, string layerIdentifier, string jdbcServiceId, out string errorMessage)
    {
      errorMessage = "";
      // Only null is rejected here; an empty identifier goes on to the search.
      if (layerIdentifier == null)
      {
        errorMessage = "Layer identifier is empty";
        return false;
      }

      foreach (var c in _Manager.EsriConnectionsThreadSafeCopy.Where((c)=>c != null).ToList())
      {
        // For a table element on the mapping whose service id equals jdbcServiceId, the table test
        // gives the final answer, even false; any other mapping gets the layer test, where null
        // means keep searching.
        if (new BralemexSchemaJdbcService().IsTable(layerElementName) && c.Map != null && string.Equals(c.ProjectServiceID, jdbcServiceId))
        {
          return TestWhetherTable(c, layerIdentifier, ref errorMessage);
        }
        else
        {
          var result = TestWhetherLayer(c, layerIdentifier, ref errorMessage);
          if (result != null)
          {
            return (bool)result;
          }
        }
      }

      // Could be a dynamically added WFS layer to an image map service, which is no BaseLayers from the Esri API
      if (string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE) || string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER_WFS) || string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE))
      {
        // The WFS search runs only for these three element names, after no mapping gave a definite
        // answer.
        if (TestWhetherWfsLayer(_Manager.EsriConnectionsThreadSafeCopy.ToList(), layerIdentifier, ref errorMessage))
        {
          return true;
        }
      }

      return false;
    }

    private bool TestWhetherWfsLayer(List<EsriConnectorProjectConnectionServiceMapping> mappings, string layerIdentifier, ref string errorMessage)
    {
      foreach (var c in mappings.Where((m) => m?.Map != null))
      {
        foreach (var layer in c.Map.Layers.OfType<WfsLayer>())
        {
          // Identifiers are built from the layer and the map's normalised URL and compared
          // case-sensitively; this search never sets errorMessage.
          var ids = c.TocMapping.GetWfsTableIds(layer, c.Map.NormalisedUrl, true);
          if (ids.Count > 0)
          {
            foreach (var id in ids)
            {
              if (id.Equals(layerIdentifier))
              {
                return true;
              }
            }
          }
        }
      }

      return false;
    }

    private bool? TestWhetherLayer(EsriConnectorProjectConnectionServiceMapping c, string layerIdentifier, ref string errorMessage)
    {
      // A layer matches on either of the two mapping attributes; if its mapping has an error, that
      // error is reported and the result is false.
      foreach (var e in c.TocMapping.GetConnectedProjectConfigurationLayers())
      {
        if (string.Equals(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), layerIdentifier) || 
          string.Equals(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING), layerIdentifier))
        {
          if (!string.IsNullOrEmpty(c.ErrorMessage))
          {
            errorMessage = c.ErrorMessage;
            return false;
          }
          return true;
        }
      }

      // Continue search over servers in case it exists on another but not here, do not overwrite error message with null once set
      return null;
    }

    private bool TestWhetherTable(EsriConnectorProjectConnectionServiceMapping c, string layerIdentifier, ref string errorMessage)
    {
      // An error on the mapping fails the table test before any layer is looked up.
      if (!string.IsNullOrEmpty(c.ErrorMessage))
      {
        errorMessage = c.ErrorMessage;
        return false;
      }
      // Matching ignores case, trying the layer identifier first and the display name second.
      var l = c.Map.Layers.FirstOrDefault((l) => string.Equals(l.LayerIdentifier?.ToLower(), layerIdentifier?.ToLower()));
      if (l == null)
      {
        l = c.Map.Layers.FirstOrDefault((l) => string.Equals(l.DisplayName?.ToLower(), layerIdentifier?.ToLower()));
      }
      // The layer's own error fills errorMessage only if it is still empty, and any error makes
      // the result false: a table found with error "x" sets errorMessage to "x" and returns false.
      if (string.IsNullOrEmpty(errorMessage))
      {
        errorMessage = l?.ErrorMessage;
      }
      return l != null && string.IsNullOrEmpty(errorMessage);
    }
  }
}
