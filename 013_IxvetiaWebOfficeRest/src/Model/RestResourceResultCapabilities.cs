using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Capabilities of a map service proxied by WebOffice
    /// </summary>
    [DataContract]
    public class RestResourceResultCapabilities
    { 
    }

}
