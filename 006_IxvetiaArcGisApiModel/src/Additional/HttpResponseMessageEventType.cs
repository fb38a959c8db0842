using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Additional
{
    /// <summary>
    /// Kind of an HttpResponseMessageEvent. Values are the wire values of the generated
    /// client copy.
    /// </summary>
    [DataContract(Name = "HttpResponseMessageEventType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum HttpResponseMessageEventType : int
    {
        [EnumMember] ERROR = 0,
        [EnumMember] WARNING = 1,
        [EnumMember] INFO = 2,
        [EnumMember] STATUS_CODE = 5,
        [EnumMember] TOKEN = 6,
    }
}
