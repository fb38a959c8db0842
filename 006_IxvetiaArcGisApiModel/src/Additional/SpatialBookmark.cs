/*
 * Holds a named, serializable 3D extent as minimum and maximum X, Y and Z bounds, plus an
 * ExtCallId string.
 */
namespace Ixvetia.ArcGisApi.Model.Additional
{
    using System;

    [Serializable]
    public class SpatialBookmark
    {
        public string Name { get; set; }
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }
        public string ExtCallId { get; set; }
    }
}
