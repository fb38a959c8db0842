/*
 * Groups the PrintGenericElement entries of one print page, identified by PrintPageId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    [KnownType(typeof(PrintGenericElement))]
    [DataContract]
    [System.Serializable]
    public class PrintTemplate
    {
        /// <summary>
        /// Null until assigned or deserialized.
        /// </summary>
        private List<PrintGenericElement> printGenericElements;
        [DataMember]
        public List<PrintGenericElement> PrintGenericElements
        {
            get { return this.printGenericElements; }
            set { this.printGenericElements = value; }
        }

        private string printPageId;
        [DataMember]
        public string PrintPageId
        {
            get { return this.printPageId; }
            set { this.printPageId = value; }
        }
    }
}
