/*
 * Serializable data-contract model of an item: text fields, a WebMapLink, a type string, and an
 * error message or MapErrorType code. The computed properties are not data members and are derived
 * on each read.
 */
using System;
using System.Runtime.Serialization;
using log4net;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [Serializable]
    [DataContract]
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
        /// Null when Link is null; otherwise the link's Href.
        /// </summary>
        public string LinkUrl => Link?.Href;
        [DataMember]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// True when ErrorMessage is non-empty, or when Error is set to anything but
        /// MapErrorType.OK. A null Error alone does not count as an error.
        /// </summary>
        public bool HasError => !string.IsNullOrEmpty(ErrorMessage) || Error != null && Error != MapErrorType.OK;
        [DataMember]
        public MapErrorType? Error { get; set; }

    }
}
