/*
 * Annotation sub-layer serialized as a BaseLayer, adding no members.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
    [DataContract]
    [Serializable]
    [KnownType(typeof(BaseLayer))]
    public class AnnotationSubLayer : BaseLayer
    {
    }
}
