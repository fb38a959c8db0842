using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    /// <summary>
    /// What changed in a layer (LayerContentChangedEvent); wire name and values of the generated
    /// client copy.
    /// </summary>
    [DataContract(Name = "LayerContentChangedEvent.ContentChangedType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public enum ContentChangedType
    {
        [EnumMember] LayerAliasNameChanged = 0,
        [EnumMember] FieldAliasNameChanged = 1,

        Layer = LayerAliasNameChanged,
    }
}
