/*
 * Links a feature class to a filter and answers per-right permission checks.
 */
namespace bralemex.UserMgmt {
  public interface IGeoFeatureClassPermission {
    GeoFeatureClass FeatureClass{ get; }
    IGeoFilter Filter{ get; }
    bool Permission( GeoFeatureClassPermissionType pType );
  }
}
