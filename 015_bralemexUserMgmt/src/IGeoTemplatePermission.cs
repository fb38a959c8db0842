/*
 * Pairs a print template with a flag saying whether access is denied.
 */
namespace bralemex.UserMgmt {
  public interface IGeoTemplatePermission {
    GeoTemplate Template{ get; }
    bool DenyAccess { get; }
  }
}
