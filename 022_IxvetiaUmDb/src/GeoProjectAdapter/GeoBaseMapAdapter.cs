using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoBaseMapAdapter : IGeoBaseMap, IGeoNamed
  {
    /// <summary>
    /// Defaults to true, so every new base map adapter is marked for cleanup unless cleared.
    /// </summary>
    public bool UseForCleanUp { get; set; } = true;

    private readonly GeoBaseMap m;

    public GeoBaseMapAdapter(GeoBaseMap m)
    {
      this.m = m;
    }

    public string Name { get => this.m.Name; set => this.m.Name = value; }

    /// <summary>
    /// GUID returns the name, so renaming a base map changes its identifier.
    /// </summary>
    public string GUID => this.m.Name;

    public string Description { get => this.m.Description; set => this.m.Description = value; }

    public GeoBaseMapPermission[] Permissions => this.m.Permissions;

    /// <summary>
    /// Deletes the wrapped base map in the library.
    /// </summary>
    public void Delete()
    {
      this.m.Delete();
    }
  }
}
