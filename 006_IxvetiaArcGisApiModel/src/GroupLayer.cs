/*
 * Group layer that finds its direct children in a map's flat layer list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(BaseLayer))]
    [DataContract]
    [System.Serializable()]
    public class GroupLayer : BaseLayer
    {
        public GroupLayer()
        {
            IsGroupLayer = true;
        }

        public List<BaseLayer> GetChildLayer(Map m, bool includeAnnotationSubLayer)
        {
            // Keeps the layers whose ParentLayerId equals this Id, optionally skipping annotation
            // sub-layers, and orders them by ServiceLayerId.
            var result = m.Layers.Where(l => includeAnnotationSubLayer || !(l is AnnotationSubLayer)).Where(l => this.Id.Equals(l.ParentLayerId)).OrderBy(l => l.ServiceLayerId).ToList();
            return result;
        }
    }
}
