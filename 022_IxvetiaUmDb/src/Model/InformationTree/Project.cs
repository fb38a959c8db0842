/*
 * Holds a project and, after UpdateProject, wrapper lists for its map views, base maps and maps;
 * until then those lists stay empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.UmDb.Model.InformationTree
{
  public class Project
  {
    public GeoProjectAdapter.IGeoProject GeoProject { get; internal set; }
    public string Name => GeoProject?.Name;
    public string Id => GeoProject?.GUID;
    public string Description => GeoProject?.Description;
    public List<MapView> MapViews { get; private set; } = new List<MapView>();
    public List<BaseMap> BaseMaps { get; private set; } = new List<BaseMap>();
    public List<Map> Maps { get; private set; } = new List<Map>();

    public Project( GeoProjectAdapter.IGeoProject geoProject )
    {
      GeoProject = geoProject;
    }

    /// <summary>
    /// Rebuilds all three lists from the project on each call, replacing the earlier lists instead
    /// of adding to them.
    /// </summary>
    public void UpdateProject()
    {
      MapViews = GeoProject?.MapViews.Select( b => new MapView() { GeoMapView = b } ).ToList();
      BaseMaps = GeoProject?.BaseMaps.Select( b => new BaseMap() { BaseMaps = b } ).ToList();
      Maps = GeoProject?.Maps.Select( b => new Map( b ) ).ToList();
    }

    public override string ToString()
    {
      // Only the project's own fields are rendered; the child lists are not included.
      return $"ProjectId: {Id}, name: {Name}, description: {Description}";
    }
  }
}
