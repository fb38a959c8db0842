/*
 * Describes one web map item: id, title, tags, folder, description, summary and link, plus an
 * error code and message. The plain data properties are virtual so derived types can override
 * them, while LinkUrl and HasError are computed from the stored values.
 */
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;
using static Ixvetia.Globalisation.Constants;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(WebMapLink))]
    [KnownType(typeof(MapErrorType))]
    [DataContract]
    [System.Serializable]
    public class WebMap
    {
        [DataMember]
        public virtual string Id
        {
            get; set;
        }

        [DataMember]
        public virtual string Title
        {
            get; set;
        }

        [DataMember]
        public virtual string Tags
        {
            get; set;
        }

        [DataMember]
        public virtual string Folder
        {
            get; set;
        }

        [DataMember]
        public virtual string Description
        {
            get; set;
        }

        [DataMember]
        public virtual string Summary
        {
            get; set;
        }

        [DataMember]
        public virtual WebMapLink Link
        {
            get; set;
        }

        /// <summary>
        /// Carries no DataMember attribute, so data-contract serialization leaves it out.
        /// </summary>
        public virtual string MapView
        {
            get; set;
        }

        [DataMember]
        public virtual string ErrorMessage
        {
            get; set;
        }

        public string LinkUrl
        {
            get
            {
                // Gives null instead of throwing when Link is null; otherwise Href, which may
                // itself be null.
                return this.Link?.Href;
            }
        }

        public bool HasError
        {
            get
            {
                // A non-empty message or an Error other than OK marks the item as failed.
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
