/*
 * Pairs a numeric WKID with optional WKT and formats them as text.
 */
namespace Ixvetia.ArcGisApi.Model.Additional
{
    using System;

    [Serializable]
    public class SpatialReference
    {
        public int Wkid { get; set; }
        public string Wkt { get; set; }
        
        public override string ToString()
        {
            // With Wkid 4326 and no Wkt, only the WKID sentence is returned.
            if (string.IsNullOrEmpty(Wkt))
        	    return $"Well-Known ID: WKID {Wkid}.";

            return $"Well-Known ID: WKID {Wkid}. Well-Known Text (WKT): {Wkt}";
        }
    }
}
