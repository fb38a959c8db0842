using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Additional
{
    /// <summary>
    /// Distance units; names and values of the ArcObjects esriUnits enumeration, so that a host
    /// value can be cast. The short names stand for the same members.
    /// </summary>
    [DataContract(Name = "EsriUnits", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum EsriUnits : int
    {
        [EnumMember] esriUnknownUnits = 0,
        [EnumMember] esriInches = 1,
        [EnumMember] esriPoints = 2,
        [EnumMember] esriFeet = 3,
        [EnumMember] esriYards = 4,
        [EnumMember] esriMiles = 5,
        [EnumMember] esriNauticalMiles = 6,
        [EnumMember] esriMillimeters = 7,
        [EnumMember] esriCentimeters = 8,
        [EnumMember] esriMeters = 9,
        [EnumMember] esriKilometers = 10,
        [EnumMember] esriDecimalDegrees = 11,
        [EnumMember] esriDecimeters = 12,
        [EnumMember] esriUnitsLast = 13,

        Inches = esriInches,
        Feet = esriFeet,
        Miles = esriMiles,
        NauticalMiles = esriNauticalMiles,
        Millimeters = esriMillimeters,
        Meters = esriMeters,
        Kilometers = esriKilometers,
        Decimeters = esriDecimeters,
    }
}
