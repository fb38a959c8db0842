/*
 * Pairs a web map Id with a project XML string and an optional error code and message, and
 * ToString exposes that XML.
 */
using System.Runtime.Serialization;
using static Ixvetia.Globalisation.Constants;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [DataContract]
    [System.Serializable]
    public class WebMapWoProject
    {
        public override string ToString()
        {
            // Returns the raw XML as stored, which may be null.
            return this.ProjectXml;
        }

        [DataMember]
        public string Id
        {
            get; set;
        }

        [DataMember]
        public string ProjectXml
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
                // A non-empty message or a non-OK Error counts as failure.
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
