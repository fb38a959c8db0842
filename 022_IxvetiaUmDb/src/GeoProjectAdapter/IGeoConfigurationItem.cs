/*
 * Configuration entry with a fixed GUID and category and an editable key and value; IGeoUserMgmt
 * creates and finds these by category and key.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoConfigurationItem
    {
        string GUID { get; }
        string Category { get; }
        string Key { get; set; }
        string Value { get; set; }
    }
}
