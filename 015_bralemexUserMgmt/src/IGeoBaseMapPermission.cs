/*
 * Describes whether access to a given base map is restricted.
 */
namespace bralemex.UserMgmt {
  public interface IGeoBaseMapPermission {
    bool Restrict{ get; }
    GeoBaseMap BaseMap { get; }
  }
}
