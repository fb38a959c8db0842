/*
 * Holds plain text details of one service, such as its identifiers, path, parent, credentials and
 * REST address, with no logic or validation of its own.
 */
using System.Xml.Serialization;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class ServiceData
    {
        public string ServiceNameUmdb { get; set; }
        public string ServiceId { get; set; }
        public string ServicePath { get; set; }
        public string ParentName { get; set; }
        public string ServicePassword { get; set; }
        public string ServiceUsername { get; set; }

        public string ServiceName { get; set; }

        public string RestUrl { get; set; }
    }
}
