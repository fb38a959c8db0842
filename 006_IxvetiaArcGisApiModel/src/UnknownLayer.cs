/*
 * Fallback layer type whose own Type property hides the base one, so the class name set by the
 * base constructor stays on the base property.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(BaseLayer))]
    [DataContract]
    [System.Serializable()]
    public class UnknownLayer : BaseLayer
    {
        public UnknownLayer()
        {
        }

        [DataMember]
        public string Type { get; set; }
    }
}
