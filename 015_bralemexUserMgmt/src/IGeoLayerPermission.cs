/*
 * Links a layer to a filter and answers per-right permission checks.
 */
namespace bralemex.UserMgmt {
  public interface IGeoLayerPermission {
    GeoLayer Layer{ get; }
    IGeoFilter Filter{ get; }
    bool Permission( GeoLayerPermissionType pType );
  }
}
