/*
 * Wraps a single Href string; ToString returns it unchanged, so a null Href gives null.
 */
using System.Runtime.Serialization;
using static Ixvetia.Globalisation.Constants;

namespace Ixvetia.ArcGisApi.Model
{
    [DataContract]
    [System.Serializable]
    public class WebMapLink
    {
        public override string ToString()
        {

            return this.Href;
        }

        [DataMember]
        public string Href
        {
            get; set;
        }
    }
}
