/*
 * Describes one print element as a caption and a field. Each side has a list of Resource entries,
 * each a language with its value, and a technical name. Private fields back plain accessors
 * without checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    [KnownType(typeof(Resource))]
    [DataContract]
    [System.Serializable]
    public class PrintGenericElement
    {
        /// <summary>
        /// The lists are never created here, so they stay null until assigned or deserialized.
        /// </summary>
        private List<Resource> textElementCaption;
        [DataMember]
        public List<Resource> TextElementCaption
        {
            get { return this.textElementCaption; }
            set { this.textElementCaption = value; }
        }

        private List<Resource> textElementField;
        [DataMember]
        public List<Resource> TextElementField
        {
            get { return this.textElementField; }
            set { this.textElementField = value; }
        }

        /// <summary>
        /// Backs TechnicalNameCaption; the serialized name comes from the property, not this field.
        /// </summary>
        private string techCaption;
        [DataMember]
        public string TechnicalNameCaption
        {
            get { return this.techCaption; }
            set { this.techCaption = value; }
        }

        private string techField;
        [DataMember]
        public string TechnicalNameField
        {
            get { return this.techField; }
            set { this.techField = value; }
        }
    }
}
