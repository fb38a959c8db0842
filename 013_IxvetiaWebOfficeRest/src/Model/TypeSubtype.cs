using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Subtype
    /// </summary>
    [DataContract]
    public class TypeSubtype
    { 
    }

}
