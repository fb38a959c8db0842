using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Symbol
    /// </summary>
    [DataContract]
    public class TypeSymbolLayerDrawing
    { 
    }

}
