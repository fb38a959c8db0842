using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// EditFieldsInfo
    /// </summary>
    [DataContract]
    public class EditFieldsInfo
    { 
    }

}
