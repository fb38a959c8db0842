/*
 * A plain, mutable bag of nullable strings describing a discovery message, with no logic or
 * validation.
 */
#nullable enable
namespace Ixvetia.ArcGisApi.Model.Discovery
{
    public class DiscoveryMessage
    {
        public string? Version { get; set; }
        public string? Url { get; set; }
        public string? Message { get; set; }
        public string? Service { get; set; }
        public string? Uuid { get; set; }
    }
}
