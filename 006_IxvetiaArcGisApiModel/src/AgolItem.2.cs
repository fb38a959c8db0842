/*
 * Serializable data contract for one item: its text fields, an optional web map link, a type and
 * an error state, where LinkUrl reads through the link and HasError combines the message with the
 * error code.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [DataContract]
    [Serializable]
    [KnownType(typeof(MapErrorType))]
    public class AgolItem
    {
        [DataMember]
        public virtual string Id { get; set; }
        [DataMember]
        public virtual string Title { get; set; }
        [DataMember]
        public virtual string Tags { get; set; }
        [DataMember]
        public virtual string Folder { get; set; }
        [DataMember]
        public virtual string Description { get; set; }
        [DataMember]
        public virtual string Summary { get; set; }
        [DataMember]
        public virtual WebMapLink Link { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Computed only, not a DataMember, so it is not serialized; yields null whenever Link is
        /// null.
        /// </summary>
        public string LinkUrl
        {
            get
            {
                return Link?.Href;
            }
        }
        [DataMember]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// True for a non-empty message or any Error besides OK; a null Error with an empty message
        /// gives false.
        /// </summary>
        public bool HasError => !String.IsNullOrEmpty(ErrorMessage) || (Error != null && Error != MapErrorType.OK);
        [DataMember]
        public MapErrorType? Error { get; set; }
    }
}
