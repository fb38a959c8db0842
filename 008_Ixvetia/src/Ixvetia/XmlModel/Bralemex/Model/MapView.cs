/*
 * Holds a map view's id, description and external call id, and builds a display name from them.
 */
namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class MapView
    {
        public string Id { get; set; }
        public string Desc { get; set; }
        public string ExtCallId { get; set; }
        /// <summary>
        /// For Desc "Roads" and ExtCallId "R1" this gives "Roads (R1)"; a null part adds nothing.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                return Desc + " (" +
                       ExtCallId + ")";
            }
        }
    }
}
