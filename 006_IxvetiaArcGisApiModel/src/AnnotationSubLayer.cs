/*
 * Serializable data-contract layer type that adds no members and uses only what it inherits from
 * BaseLayer.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Shared.Extension.Type;

namespace Ixvetia.ArcGisApi.Model
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseLayer))]
    public class AnnotationSubLayer : BaseLayer
    {
    }
}
