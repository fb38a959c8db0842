/*
 * Layer inside a map that exposes its wrapped bralemex.UserMgmt object, parent map, permissions, a
 * group-layer flag and an assignable feature class.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoLayer
    {
        string GUID { get; }
        string Index { get; set; }
        string Name { get; set; }
        GeoLayer InnerObject { get; }
        IGeoMap Map { get; }
        string Description { get; }
        bool UseForCleanUp { get; set; }
        GeoLayerPermission[] Permissions { get; }
        IGeoFeatureClass FeatureClass { get; }
        /// <summary>
        /// FeatureClass has no setter, so the feature class can be changed only through this
        /// method.
        /// </summary>
        void SetFeatureClass(IGeoFeatureClass geoFc);
        bool IsGroupLayer { get; set; }
    }
}
