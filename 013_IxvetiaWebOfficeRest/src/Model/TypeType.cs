using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Type
    /// </summary>
    [DataContract]
    public class TypeType
    { 
    }

}
