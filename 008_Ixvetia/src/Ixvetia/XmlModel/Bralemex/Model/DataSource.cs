/*
 * Plain data holder for a data source's id, URL and user name.
 */
namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class DataSource
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string User { get; set; }
    }
}
