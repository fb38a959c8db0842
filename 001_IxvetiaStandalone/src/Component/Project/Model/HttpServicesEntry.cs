/*
 * Plain data holder for an HTTP service's state, display name, service name and error message.
 */
namespace Ixvetia.Standalone.Component.Project.Model
{
    public class HttpServicesEntry
    {
        public string State { get; set; }
        public string DisplayName { get; set; }
        public string ServiceName { get; set; }
        public string ErrorMessage { get; set; }
    }
}
