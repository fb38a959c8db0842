/*
 * Describes whether access to a given map view is restricted.
 */
namespace bralemex.UserMgmt {
  public interface IGeoMapViewPermission {
    bool Restrict{ get; }
    GeoMapView MapView { get; }
  }
}
