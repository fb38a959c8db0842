/*
 * Declares one call that reports a finished ribbon action through the event aggregator passed in.
 */
using Caliburn.Micro;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public interface IBaseRibbonAction
    {
        void SendNewRibbonActionDone(IEventAggregator eventAggregator);
    }
}
