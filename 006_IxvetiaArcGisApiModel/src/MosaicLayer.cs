/*
 * Layer type that flags itself as a group layer when constructed and carries optional units.
 */
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(BaseLayer))]
	[KnownType(typeof(DataSourceLayer))]
	[DataContract]
	[System.Serializable()]
	public class MosaicLayer : BaseLayer
	{
		public MosaicLayer()
		{
			IsGroupLayer = true;
		}

        [DataMember]
        public EsriUnits? Units { get; set; }
    }
}
