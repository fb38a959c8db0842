/*
 * Links a table to a filter and answers per-right permission checks.
 */
namespace bralemex.UserMgmt {
  public interface IGeoTablePermission {
    GeoTable Table{ get; }
    IGeoFilter Filter{ get; }
    bool Permission( GeoTablePermissionType pType );
  }
}
