/*
 * Models the map-service entries of a project configuration as XML-backed check targets. The base
 * class wraps one XML element, and the layer subclass adds the service id, the loaded map and the
 * layer. It also reads its referenced layer id from the wrapped element.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Model
{
    public class CheckElementServiceTargetElementLayer : CheckElementServiceTargetElement
    {
        public BaseLayer Layer { get; private set; }

        public ArcGisApi.Model.Map Map { get; private set; }

        public string MapServiceId { get; private set; }

        public IXmlElement MapServiceElement { get; private set; }

        public string RefLayerId
        {
            get
            {
                // Reads from the element stored in the base class and yields null when that
                // element is null.
                return XmlElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, false);
            }
        }

        /// <summary>
        /// The same map-service element is passed to the base and to MapServiceElement. Because
        /// XmlElement has a public setter, the two can point to different elements later.
        /// </summary>
        public CheckElementServiceTargetElementLayer(IXmlElement mapService, string mapServiceId, ArcGisApi.Model.Map selectedArcGisServiceLoadedMap, BaseLayer layer) : base(mapService)
        {
            Layer = layer;
            MapServiceElement = mapService;
            MapServiceId = mapServiceId;
            Map = selectedArcGisServiceLoadedMap;
        }
    }

    public class CheckElementServiceTargetElement
    {
        public CheckElementServiceTargetElement(IXmlElement xmlElement)
        {
            XmlElement = xmlElement;
        }

        public IXmlElement XmlElement { get; set; }
    }          
}
