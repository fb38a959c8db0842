/*
 * Extension methods that publish ElementChanged events for XML elements on the UI thread through a
 * Caliburn event aggregator. The single-element and element-plus-parent forms wrap their input in
 * a list and call the list form. The list form drops null entries and tags the event with the
 * project configuration.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone
{
    public static class EventHelper
    {
        public static void PublishElementChanged(this IXmlElement element, IProjectConfiguration projectConfiguration, IEventAggregator eventAggregator)
        {
            if (element == null) return;

            PublishElementChanged(new List<IXmlElement>() { element }, projectConfiguration, eventAggregator);
        }

        public static void PublishElementAndParentChanged(this IXmlElement element, IProjectConfiguration projectConfiguration, IEventAggregator eventAggregator)
        {
            if (element == null) return;

            // A root element's null parent is added here and then removed by the null filter in
            // the list form.
            PublishElementChanged(new List<IXmlElement>() { element, element?.Parent }, projectConfiguration, eventAggregator);
        }

        public static void PublishElementChanged(this List<IXmlElement> elements, IProjectConfiguration projectConfiguration, IEventAggregator eventAggregator)
        {
            // A missing aggregator skips publishing without error; an empty list still publishes
            // an event.
            if (elements == null || eventAggregator == null) return;

            DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator,
                new Event<List<IXmlElement>>(elements.Where(e => e != null).ToList(), EventType.ElementChanged, projectConfiguration));
        }
    }
}
