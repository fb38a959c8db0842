/*
 * Serializable fault payload carrying a single message, which the constructor requires up front.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model
{
    [DataContract]
    public class ServiceFault
    {
        public ServiceFault(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message { get; set; }
    }
}
