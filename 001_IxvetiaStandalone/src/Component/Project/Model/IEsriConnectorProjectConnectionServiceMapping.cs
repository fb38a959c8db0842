/*
 * Contract for one service connection within a project. It exposes the service's map identity (id,
 * name, URIs, type and extent), the ArcGIS map model, the WCF connection and the TOC mapping, plus
 * REST service fields that callers may set. A field cache is refreshed by UpdateFieldCache and
 * read through the two lookups, which take a layer element name, a layer id and a jdbcTableId.
 */
namespace Ixvetia.Standalone.Component.Project.Model
{
  using System;
  using System.Collections.Generic;
  using System.Threading.Tasks;

  using Ixvetia.ArcGisApi.Model;
  using Ixvetia.ArcGisApi.Model.Additional;
  using Ixvetia.ArcGisApi.WcfClient;
  using Ixvetia.Shared;
  using Ixvetia.Shared.Enums;
  using Ixvetia.XmlModel;
  using Ixvetia.XmlModel.Bralemex.Service;

  public interface IEsriConnectorProjectConnectionServiceMapping
  {
    #region Public Properties

    string DisplayName { get; }

    string ErrorMessage { get; set; }

    /// <summary>
    /// Each element is nullable, so single extent values can be absent.
    /// </summary>
    double?[] Extent { get; }

    bool IsFeatureService { get; }

    bool IsMapableLayers { get; set; }

    Map Map { get; set; }

    Guid MapId { get; }

    string MapName { get; }

    string MapNormalisedUrl { get; }

    MapType MapType { get; }

    string MapUri { get; }

    IProjectConfiguration ProjectConfiguration { get; }

    string ProjectServiceID { get; set; }

    string ProjectServiceNameRest { get; set; }

    string ProjectServiceUrlRest { get; set; }

    BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; }

    EsriConnectorProjectConnectionServiceMappingToc TocMapping { get; }

    IWcfConnection WcfConnection { get; set; }

    #endregion Public Properties

    #region Public Methods

    List<LayerField> GetFieldCacheEnties(string layerElementname, string layerId, string jdbcTableId);

    /// <summary>
    /// Uses the same three keys as GetFieldCacheEnties, plus a field name, and returns one entry
    /// instead of a list.
    /// </summary>
    LayerField GetFieldCacheEntry(string layerElementname, string layerId, string jdbcTableId, string field);

    void UpdateFieldCache();

    void UpdateIsConnected();

    void UpdateMapWithFieldCache(Map map);

    /// <summary>
    /// The only awaitable member; it takes the profile and the project configuration as arguments.
    /// </summary>
    Task UpdateTocMapping(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration);

    #endregion Public Methods
  }
}
