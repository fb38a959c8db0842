/*
 * Reports the outcome of a web map edit: the item's Id and, on failure, an error code and message
 * that callers test through HasError.
 */
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;
using static Ixvetia.Globalisation.Constants;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(MapErrorType))]
    [DataContract]
    [System.Serializable]
    public class WebMapEditResult
    {
        [DataMember]
        public string Id
        {
            get; set;
        }


        [DataMember]
        public string ErrorMessage
        {
            get; set;
        }

        public bool HasError
        {
            get
            {
                // A non-empty message or any Error value other than OK makes this true.
                return !string.IsNullOrEmpty(this.ErrorMessage) || (this.Error.HasValue && this.Error != MapErrorType.OK);
            }
        }

        [DataMember]
        public MapErrorType? Error
        {
            get; set;
        }
    }
}
