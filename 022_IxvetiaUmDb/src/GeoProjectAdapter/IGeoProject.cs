/*
 * Project contract that links maps, map views and base maps and carries a config location.
 * Existing maps are appended or removed as objects, while base maps and map views are inserted
 * from an identifier and a description and can be cleared all at once.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoProject
    {
        /// <summary>
        /// The wrapped library project is exposed under the name GeoProject here, not as
        /// InnerObject as in the other wrappers.
        /// </summary>
        GeoProject GeoProject { get; }
        IGeoMap[] Maps { get; }
        string Description { get; set; }
        string ConfigLocation { get; set; }
        IGeoMapView[] MapViews { get; }
        IGeoBaseMap[] BaseMaps { get; }
        string GUID { get; }
        string Name { get; set; }
       
        void AppendMap(IGeoMap geoSrv);
        void InsertBaseMap(string extCallId, string desc);
        void InsertMapView(string extCallId, string desc);
        void RemoveMap(IGeoMap geoService);
        void Delete();
        void DeleteAllBaseMaps();
        void DeleteAllMapViews();
    }
}
