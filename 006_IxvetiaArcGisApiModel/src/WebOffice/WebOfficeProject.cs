/*
 * Describes one WebOffice project by id, configuration path, connection flag and a list of
 * connected map strings. Each property wraps a private field with no checks or defaults.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    [DataContract]
    [System.Serializable]
    public class WebOfficeProject
    {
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
        /// False unless set, including after deserialization when the member is absent.
        /// </summary>
        private bool isConnectedWithInstance;
        [DataMember]
        public bool IsConnectedWithInstance
        {
            get { return this.isConnectedWithInstance; }
            set { this.isConnectedWithInstance = value; }
        }

        /// <summary>
        /// Null until assigned, so readers must handle a missing list.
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
