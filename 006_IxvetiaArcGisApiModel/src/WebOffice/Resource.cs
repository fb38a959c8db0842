/*
 * Holds one localized text as a language and its value.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    [DataContract]
    [System.Serializable]
    public class Resource
    {
        private string language;
        [DataMember]
        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        private string value;
        [DataMember]
        public string Value
        {
            get { return this.value; }
            // The prefix "this." is required because the setter's implicit value parameter hides
            // the field of the same name.
            set { this.value = value; }
        }
    }
}
