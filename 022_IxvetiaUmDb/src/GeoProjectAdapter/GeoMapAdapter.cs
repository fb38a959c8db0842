/*
 * Wraps a GeoMap behind IGeoMap, forwarding its values and its delete and layer operations. Layers
 * and projects are re-wrapped on every read, while layers passed in are unwrapped through
 * InnerObject before reaching the map, so callers deal only in adapters.
 */
using System.Collections.Generic;
using System.Linq;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoMapAdapter : IGeoMap
    {
        public bool UseForCleanUp { get; set; } = true;
        private GeoMap geoMap;

        public GeoMapAdapter(GeoMap geoMap)
        {
            this.geoMap = geoMap;
        }

        public string GUID => geoMap.GUID;        

        public string Name
        {
            get => geoMap.Name;
            set => geoMap.Name = value;
        }

        public string Description
        {
            get => geoMap.Description;
            set => geoMap.Description = value;
        }

        /// <summary>
        /// The map's name: the service address as saved into the UMDB ("type|url").
        /// </summary>
        public string HostName => geoMap.Name;

        public GeoMapPermission[] Permissions => geoMap.Permissions;        

        /// <summary>
        /// Each read builds a new list of new layer adapters, so adding to or removing from it
        /// leaves the map unchanged; InsertLayer and DeleteLayer change the map.
        /// </summary>
        public List<IGeoLayer> Layers => geoMap.Layers.Select(l => (IGeoLayer)new GeoLayerAdapter(l)).ToList();
        
        public GeoMap InnerObject => geoMap;

        public GeoTemplate[] Templates => geoMap.Templates;        

        public IGeoProject[] Projects => geoMap.Projects.Select(p => (IGeoProject)new GeoProjectAdapter(p)).ToArray();

        public void Delete()
        {
            geoMap.Delete();
        }

        public void DeleteLayer(IGeoLayer geoLayer)
        {
            geoMap.DeleteLayer(geoLayer.InnerObject);
        }        

        public IGeoLayer InsertLayer(string layerIndex, string pName, string pDescription)
        {
            return new GeoLayerAdapter(geoMap.InsertLayer(layerIndex, pName, pDescription));
        }        

        /// <summary>
        /// Looks up the layer by the given index string and wraps whatever comes back, null
        /// included, in a new adapter on every call.
        /// </summary>
        public IGeoLayer LayerByIndex(string nameNew)
        {
            return new GeoLayerAdapter(geoMap.LayerByIndex(nameNew));
        }

        /// <summary>
        /// Calls made through an IGeoMap reference land here rather than on the public InsertLayer;
        /// both do the same work.
        /// </summary>
        IGeoLayer IGeoMap.InsertLayer(string pLyrIndex, string pName, string pDescription)
        {
            return new GeoLayerAdapter(geoMap.InsertLayer(pLyrIndex, pName, pDescription));
        }
    }
}
