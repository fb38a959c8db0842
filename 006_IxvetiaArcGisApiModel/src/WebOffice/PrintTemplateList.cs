/*
 * Lists the print templates of one WebOffice id together with the configuration path and
 * connection details that WebOfficeProject also carries. Each property is a plain wrapper over a
 * private field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    [KnownType(typeof(PrintTemplate))]
    [DataContract]
    [System.Serializable]
    public class PrintTemplateList
    {
        /// <summary>
        /// Null until assigned; an unset list and an empty one differ only by null.
        /// </summary>
        private List<PrintTemplate> printTemplates;
        [DataMember]
        public List<PrintTemplate> PrintTemplates
        {
            get { return this.printTemplates; }
            set { this.printTemplates = value; }
        }

        private string webOfficeId;
        [DataMember]
        public string WebOfficeId
        {
            get { return this.webOfficeId; }
            set { this.webOfficeId = value; }
        }

        private string projectConfigurationPath;
        [DataMember]
        public string ProjectConfigurationPath
        {
            get { return this.projectConfigurationPath; }
            set { this.projectConfigurationPath = value; }
        }

        /// <summary>
        /// Stays false when the member is missing from serialized input, since the field default is
        /// never changed here.
        /// </summary>
        private bool isConnectedWithInstance;
        [DataMember]
        public bool IsConnectedWithInstance
        {
            get { return this.isConnectedWithInstance; }
            set { this.isConnectedWithInstance = value; }
        }

        /// <summary>
        /// Plain strings with no format checked here; null until assigned.
        /// </summary>
        private List<string> connectedMapsOfThisInstance;
        [DataMember]
        public List<string> ConnectedMapsOfThisInstance
        {
            get { return this.connectedMapsOfThisInstance; }
            set { this.connectedMapsOfThisInstance = value; }
        }
    }
}
