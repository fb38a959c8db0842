using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// FeatureTemplate
    /// </summary>
    [DataContract]
    public class FeatureTemplate
    { 
    }

}
