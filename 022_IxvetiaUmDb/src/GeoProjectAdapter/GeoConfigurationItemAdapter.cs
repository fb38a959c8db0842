/*
 * Wraps a GeoConfigurationItem behind IGeoConfigurationItem by forwarding every property to it.
 * GUID and Category are read-only here, while Key and Value write straight through to the wrapped
 * item, so changes show on it at once.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public class GeoConfigurationItemAdapter : IGeoConfigurationItem
    {
        private GeoConfigurationItem configurationItem;

        public GeoConfigurationItemAdapter(GeoConfigurationItem item)
        {
            this.configurationItem = item;
        }

        public string GUID => configurationItem.GUID;

        public string Category => configurationItem.Category;

        public string Key
        {
            get => configurationItem.Key;
            set => configurationItem.Key = value;
        }
        public string Value
        {
            get => configurationItem.Value;
            set => configurationItem.Value = value;
        }
    }
}
