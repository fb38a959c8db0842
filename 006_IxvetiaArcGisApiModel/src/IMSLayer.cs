/*
 * Layer type that adds nothing to the shared base layer properties.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(BaseLayer))]
	[DataContract]
	[System.Serializable()]
	public class IMSLayer : BaseLayer
	{
		public IMSLayer()
		{
		}
	}
}
