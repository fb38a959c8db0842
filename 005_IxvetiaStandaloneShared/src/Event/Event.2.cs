/*
 * Carries a payload of type T together with an EventType and an optional project configuration.
 * BaseEvent holds only an EventType, and Event<T> does not derive from it.
 */
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.Event
{
    public abstract class BaseEvent
    {
        public EventType EventType { get; set; }
    }

    public class Event<T> 
    {
        public T Data { get; set; }
        public EventType EventType { get; set; }
        public IProjectConfiguration ProjectConfiguration { get; set; }

        public Event(T data, EventType type, IProjectConfiguration configuration = null)
        {
            ProjectConfiguration = configuration;
            Data = data;
            this.EventType = type;
        }
    }
}
