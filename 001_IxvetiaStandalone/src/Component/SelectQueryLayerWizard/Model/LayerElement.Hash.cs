using System.Linq;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    public partial class LayerElement
    {
        private static string LocaliseString(string key) => Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(key);

        /// <summary>
        /// Hash of the layer's current stored queries (in list order), used with
        /// GetHashValueFromLayers to tell whether the wizard changed anything.
        /// </summary>
        public string OriginalHashValue =>
            new CryptoFacade().GetHashSum(
                $"{LayerID}{string.Join(",", StoredQueries.Where(q => q != null).Select(q => q.OriginalHashValue).ToList())}");
    }
}
