/*
 * Wraps a GeoBaseMap, forwarding name, description, permissions and deletion to it, while
 * UseForCleanUp lives only on the adapter.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoBaseMapAdapter : IGeoBaseMap, IGeoNamed
  {
    /// <summary>
    /// Defaults to true and stays on this adapter only; a new adapter around the same map starts at
    /// true again.
    /// </summary>
    public bool UseForCleanUp { get; set; } = true;

    private readonly GeoBaseMap geoBaseMap;

    public GeoBaseMapAdapter(GeoBaseMap geoBaseMap)
    {
      this.geoBaseMap = geoBaseMap;
    }

    public string Name { get => this.geoBaseMap.Name; set => this.geoBaseMap.Name = value; }

    public string GUID => this.geoBaseMap.Name;

    public string Description { get => this.geoBaseMap.Description; set => this.geoBaseMap.Description = value; }

    public GeoBaseMapPermission[] Permissions => this.geoBaseMap.Permissions;

    public void Delete()
    {
      this.geoBaseMap.Delete();
    }
  }
}
