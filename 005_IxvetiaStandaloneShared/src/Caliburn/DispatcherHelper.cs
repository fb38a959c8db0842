/*
 * Routes UI work and event publishing to the UI thread through Caliburn.Micro or, when
 * Configuration.IsTestMode is set, straight onto the calling thread so tests run without a
 * dispatcher. Each helper checks that flag first and returns after the direct path. A process-wide
 * refresh flag also lives here; its accessors are aggregator extensions that never use the
 * aggregator.
 */
using System;
using System.Threading.Tasks;

using Caliburn.Micro;

using Ixvetia.Shared;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Shared.Caliburn
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// Static, so every aggregator instance reads and writes the same value.
        /// </summary>
        public static bool DoRefresh = true;

        public static void DoRefreshOnTreeview(this IEventAggregator aggregator, bool doRefresh)
        {
            DoRefresh = doRefresh;
        }

        public static bool GetRefreshOnTreeview(this IEventAggregator aggregator)
        {
            return DoRefresh;
        }

        public static void PublishOnUiThreadSupportTesting(this IEventAggregator aggregator, object message)
        {
            // A null aggregator throws before the test-mode branch, so tests and the UI path fail
            // alike.
            CheckAggregator(aggregator);
            if (Configuration.IsTestMode)
            {
                aggregator.PublishOnCurrentThreadAsync(message);
                return;
            }

            aggregator.PublishOnUIThreadAsync(message);
        }

        public static void PublishOnUiThreadAsyncSupportTesting(this IEventAggregator aggregator, object message)
        {
            CheckAggregator(aggregator);
            if (Configuration.IsTestMode)
            {
                aggregator.PublishOnCurrentThreadAsync(message);
                return;
            }

            aggregator.PublishOnUIThreadAsync(message);
        }

        private static void CheckAggregator(IEventAggregator aggregator)
        {
            if (aggregator is null)
            {
                throw new Exception(Strings.Exception_Method_InvalidParameter);
            }
        }

        /// <summary>
        /// With doNotExecuteInTesting true, test mode skips the action entirely instead of running
        /// it inline.
        /// </summary>
        public static void ExecuteOnUiThreadSupportTesting(Action action, bool doNotExecuteInTesting = false)
        {
            if(Configuration.IsTestMode)
            {
                if (!doNotExecuteInTesting)
                {
                    action();
                }
                return;
            }

            Execute.OnUIThread(action);
        }

        public static async Task ExecuteOnUiThreadAsyncSupportTestingAsync(Action action)
        {
            if (Configuration.IsTestMode)
            {
                action();
                return;
            }

            // The Action is wrapped as a lambda returning a completed task because OnUIThreadAsync
            // takes task-returning work.
            await Execute.OnUIThreadAsync(() => { action(); return Task.CompletedTask; });
        }

        public static void BeginExecuteOnUiSupportTesting(Action action)
        {
            if(Configuration.IsTestMode)
            {
                action();
                return;
            }

            // Queues the action and returns without waiting for it.
            Execute.BeginOnUIThread(action);
        }

        public static void ExecuteOnUiThreadAsyncSupportTesting(Action action)
        {
            if (Configuration.IsTestMode)
            {
                action();
                return;
            }

            Execute.OnUIThread(action);
        }

        public static void SetWindowBusyState(bool busy, bool doNotExecuteInTesting = false)
        {
            // Forwards the skip flag so tests can leave the window's busy state untouched.
            ExecuteOnUiThreadSupportTesting(() => { WindowHelper.SetBusyState(busy); }, doNotExecuteInTesting);
        }
    }
}
