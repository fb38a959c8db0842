/*
 * Map contract that holds the layer wrappers plus templates, projects and permissions. It inserts,
 * looks up and deletes layers and can delete the whole map. The map also carries its host name and
 * cleanup flag.
 */
using System.Collections.Generic;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoMap
    {
        string GUID { get; }
        string Name { get; set; }
        string Description { get; set; }
        string HostName { get; }
        bool UseForCleanUp { get; set; }
        /// <summary>
        /// Unlike the other collections here, which are arrays, Layers is a List that is exposed
        /// without a setter.
        /// </summary>
        List<IGeoLayer> Layers { get; }
        GeoMap InnerObject { get; }
        GeoTemplate[] Templates { get; }
        IGeoProject[] Projects { get; }
        GeoMapPermission[] Permissions { get; }
        IGeoLayer InsertLayer(string layerIdentifier1, string layerIdentifier2, string v);
        IGeoLayer LayerByIndex(string nameNew);
        void DeleteLayer(IGeoLayer geoLayer);
        void Delete();
    }
}
