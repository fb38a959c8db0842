/*
 * Abstract base layer that adds serialized data source and data source type strings to the shared
 * layer properties.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(BaseLayer))]
	[DataContract]
	[System.Serializable()]
	public abstract class DataSourceLayer : BaseLayer
	{
		[DataMember]
		public string DataSource { get; set; }

		[DataMember]
		public string DataSourceType { get; set; }
	}
}
