using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Additional
{
    /// <summary>
    /// Kind of the map unit of an ArcGIS Pro map (cast from the host's unit type).
    /// </summary>
    [DataContract(Name = "UnitType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum UnitType : int
    {
        [EnumMember] None = 0,
        [EnumMember] Linear = 1,
        [EnumMember] Angular = 2,
        [EnumMember] Area = 3,
        [EnumMember] Grid = 4,
    }
}
