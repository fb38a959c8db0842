/*
 * Holds one warning's element id, type and description as plain strings, with no serialization
 * attributes.
 */
namespace Ixvetia.ArcGisApi.Model
{
    public class Warning
    {
        public string ElementId
        {
            get; set;
        }

        public string Type
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }
    }
}
