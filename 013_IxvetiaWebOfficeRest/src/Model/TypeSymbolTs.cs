using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// TextSymbol
    /// </summary>
    [DataContract]
    public class TypeSymbolTs
    { 
    }

}
