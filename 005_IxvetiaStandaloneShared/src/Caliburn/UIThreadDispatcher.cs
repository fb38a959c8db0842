/*
 * Implements IUIThreadDispatcher by passing each action to
 * DispatcherHelper.ExecuteOnUiThreadSupportTesting with false as the second argument.
 */
namespace Ixvetia.Standalone.Shared.Caliburn
{
    using System;
    using Ixvetia.Shared.Helper;

    public class UIThreadDispatcher : IUIThreadDispatcher
    {
        public void ExecuteOnUiThreadSupportTesting(Action action)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(action, false);
        }
    }
}
