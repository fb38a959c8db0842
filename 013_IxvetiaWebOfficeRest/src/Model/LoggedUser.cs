using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// User logged in to WebOffice
    /// </summary>
    [DataContract]
    public class LoggedUser
    { 
    }

}
