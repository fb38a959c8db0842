using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// ScaleRange
    /// </summary>
    [DataContract]
    public class ScaleRangeDouble
    { 
    }

}
