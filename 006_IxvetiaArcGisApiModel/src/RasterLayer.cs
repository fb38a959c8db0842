/*
 * Data source layer that adds a selection symbol name and optional units, and keeps the group flag
 * false as set by the base constructor.
 */
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(BaseLayer))]
	[KnownType(typeof(DataSourceLayer))]
	[DataContract]
	[System.Serializable()]
	public class RasterLayer : DataSourceLayer
	{
		public RasterLayer()
		{
		}

        [DataMember]
        public string SelectionSymbolName { get; set; }

        [DataMember]
        public EsriUnits? Units { get; set; }
    }
}
