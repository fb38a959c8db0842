using Caliburn.Micro;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Base class of the ribbon actions
    /// </summary>
    public class BaseRibbonAction : IBaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Publishes that a new ribbon action has been done
        /// </summary>
        /// <param name="eventAggregator">The event aggregator to publish on</param>
        public void SendNewRibbonActionDone(IEventAggregator eventAggregator)
        {
            // The null configuration marks the event as not tied to any project configuration.
            DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator, new Event<IBaseRibbonAction>(this, EventType.NewRibbonActionDone, (IProjectConfiguration)null));
        }
        #endregion
    }
}
