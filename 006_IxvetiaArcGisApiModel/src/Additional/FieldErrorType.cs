using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Additional
{
    /// <summary>
    /// Why the fields of a layer or table, or the index of a field, could not be read. Values are
    /// the wire values of the generated client copy; the connectors' names stand for the same
    /// members.
    /// </summary>
    [DataContract(Name = "FieldErrorType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum FieldErrorType : int
    {
        [EnumMember] LAYER_DATASOURCE_NOT_FOUND = 0,
        [EnumMember] LAYER_NO_FIELDS = 1,
        [EnumMember] FIELD_EXCEPTION_SPATIALINDEX = 2,
        [EnumMember] FIELD_EXCEPTION_INDEX = 3,
        // reading the fields threw
        [EnumMember] Internal = 5,

        // no (display) feature class or table behind the layer
        CannotBeConverted = LAYER_DATASOURCE_NOT_FOUND,
        MISSING = LAYER_NO_FIELDS,
        UNKNOWN_SPATIAL_INDEX_ERROR = FIELD_EXCEPTION_SPATIALINDEX,
        UNKNOWN_INDEX_ERROR = FIELD_EXCEPTION_INDEX,
        CannotBeChecked = FIELD_EXCEPTION_INDEX,
    }
}
