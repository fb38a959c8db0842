/*
 * Wraps a GeoProject behind IGeoProject. Reads of Maps, MapViews and BaseMaps wrap each child in a
 * new adapter, while AppendMap and RemoveMap take an IGeoMap and unwrap it through InnerObject, so
 * maps move in and out of the project as adapters. Delete, the bulk deletes and the inserts
 * forward directly to the wrapped project.
 */
using System.Linq;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public class GeoProjectAdapter : IGeoProject
    {
        private GeoProject geoProject;

        public GeoProjectAdapter(GeoProject geoProject)
        {
            this.geoProject = geoProject;
        }

        public GeoProject GeoProject => geoProject;

        /// <summary>
        /// A new array of new adapters on each read; changing the array leaves the project
        /// unchanged, so use AppendMap and RemoveMap instead.
        /// </summary>
        public IGeoMap[] Maps => geoProject.Maps.Select(m => (IGeoMap)new GeoMapAdapter(m)).ToArray();        

        public string Description
        {
            get => geoProject.Description;
            set => geoProject.Description = value;
        }

        public IGeoMapView[] MapViews => geoProject.MapViews.Select(m => (IGeoMapView)new GeoMapViewAdapter(m)).ToArray();

        public IGeoBaseMap[] BaseMaps => geoProject.BaseMaps.Select(m => (IGeoBaseMap)new GeoBaseMapAdapter(m)).ToArray();        

        public string GUID => geoProject.GUID;

        public string Name
        {
            get => geoProject.Name;
            set => geoProject.Name = value;
        }

        public string ConfigLocation { get => geoProject.ConfigLocation; set => geoProject.ConfigLocation = value; }

        public void AppendMap(IGeoMap geoSrv)
        {
            geoProject.AppendMap(geoSrv.InnerObject);
        }

        public void Delete()
        {
            geoProject.Delete();
        }

        public void DeleteAllBaseMaps()
        {
            geoProject.DeleteAllBaseMaps();
        }

        public void DeleteAllMapViews()
        {
            geoProject.DeleteAllMapViews();
        }

        /// <summary>
        /// Returns nothing, so the created base map is reachable only by reading BaseMaps again.
        /// </summary>
        public void InsertBaseMap(string extCallId, string desc)
        {
            geoProject.InsertBaseMap(extCallId, desc);
        }

        public void InsertMapView(string extCallId, string desc)
        {
            geoProject.InsertMapView(extCallId, desc);
        }

        public void RemoveMap(IGeoMap geoService)
        {
            geoProject.RemoveMap(geoService.InnerObject);
        }
    }
}
