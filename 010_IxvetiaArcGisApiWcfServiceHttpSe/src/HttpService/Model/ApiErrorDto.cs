/*
 * Holds an error code and its description as strings.
 */
namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Model
{
    public class ApiErrorDto
    {
        public string error { get; set; }
       public string error_description { get; set; }
    }
}
