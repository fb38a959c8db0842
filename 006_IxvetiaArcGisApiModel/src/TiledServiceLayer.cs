/*
 * Base layer subtype with no members of its own, serialized as a data contract.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
	[DataContract]
	public class TiledServiceLayer : BaseLayer
	{
		public TiledServiceLayer()
		{
		}
	}
}
