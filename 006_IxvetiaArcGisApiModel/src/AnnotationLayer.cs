/*
 * Feature layer type that always flags itself as a group layer when constructed.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(FeatureLayer))]
	[DataContract]
	[System.Serializable()]
	public class AnnotationLayer : FeatureLayer
	{
		public AnnotationLayer()
		{
			IsGroupLayer = true;
		}
	}
}
