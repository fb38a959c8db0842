/*
 * Turns three navigation requests into events: each method wraps the given project view model in
 * an Event of the matching type and publishes it on the aggregator passed in, so the subscriber
 * that handles that type opens the view. The service keeps no state.
 */
using Caliburn.Micro;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shell.Service
{
    public class NavigationService
    {
        public void OpenProjectActivationDeactivation(IEventAggregator eventAggregator, ProjectViewModel viewmodel)
        {
            // The second Event argument is left null; the view model travels as the third.
            eventAggregator.PublishOnUiThreadSupportTesting(new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.OpenProjectActivationDeactivation, null, viewmodel));
        }

        public void OpenSettings(IEventAggregator eventAggregator, ProjectViewModel viewmodel)
        {
            eventAggregator.PublishOnUiThreadSupportTesting(new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.OpenSettings, null, viewmodel));
        }

        public void OpenPortals(IEventAggregator eventAggregator, ProjectViewModel viewmodel)
        {
            eventAggregator.PublishOnUiThreadSupportTesting(new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.OpenPortals, null, viewmodel));
        }
    }
}
