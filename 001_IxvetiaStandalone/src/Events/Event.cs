using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Events
{
    /// <summary>
    /// An event carrying a project configuration and a project view model.
    /// </summary>
    public class Event : BaseEvent
    {
        /// <summary>
        /// Gets or sets the project configuration.
        /// </summary>
        public IProjectConfiguration ProjectConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the project view model.
        /// </summary>
        public ProjectViewModel ProjectViewModel { get; set; }

        /// <summary>
        /// Initializes a new event of the given type.
        /// </summary>
        public Event(EventType type, IProjectConfiguration configuration = null,
            ProjectViewModel projectViewModel = null)
        {
            // Both the configuration and the view model default to null, so handlers must allow
            // for either one being absent.
            ProjectConfiguration = configuration;
            // EventType is set here rather than passed to a base constructor, so this assignment
            // is the only place the type is given.
            EventType = type;
            ProjectViewModel = projectViewModel;
        }
    }
}
