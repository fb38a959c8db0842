using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvetia.Shared.Common
{
    // Source: https://msdn.microsoft.com/en-us/library/ee789351(v=vs.110).aspx
    // Provides a task scheduler that ensures a maximum concurrency level while
    // running on top of the ThreadPool.

    public class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        // Indicates whether the current thread is processing work items.
        [ThreadStatic]
        private static Boolean _currentThreadIsProcessingItems;

        // The list of tasks to be executed
        private readonly LinkedList<Task> _tasks = new LinkedList<Task>(); // protected by lock(_tasks)

        // The maximum concurrency level allowed by this scheduler.
        private readonly Int32 _maxDegreeOfParallelism;

        // Indicates whether the scheduler is currently processing work items.
        private Int32 _delegatesQueuedOrRunning = 0; // protected by lock(_tasks)

        // Creates a new instance with the specified degree of parallelism.
        public LimitedConcurrencyLevelTaskScheduler(Int32 maxDegreeOfParallelism)
        {
            // With zero, the check in QueueTask could never pass, so queued tasks would never
            // start.
            if (maxDegreeOfParallelism < 1) throw new ArgumentOutOfRangeException("maxDegreeOfParallelism");
            _maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        // Queues a task to the scheduler.
        protected sealed override void QueueTask(Task task)
        {
            // Add the task to the list of tasks to be processed.  If there aren't enough
            // delegates currently queued or running to process tasks, schedule another.
            lock (_tasks)
            {
                _tasks.AddLast(task);
                // The counter tracks pool work items, not tasks. Each item drains the queue one
                // task at a time, so at most this many tasks run at once.
                if (_delegatesQueuedOrRunning < _maxDegreeOfParallelism)
                {
                    ++_delegatesQueuedOrRunning;
                    NotifyThreadPoolOfPendingWork();
                }
            }
        }

        // Inform the ThreadPool that there's work to be executed for this scheduler.
        private void NotifyThreadPoolOfPendingWork()
        {
            // The unsafe variant does not capture and flow the caller's ExecutionContext into the
            // pool callback.
            ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                // Note that the current thread is now processing work items.
                // This is necessary to enable inlining of tasks into this thread.
                _currentThreadIsProcessingItems = true;
                // The flag is cleared in finally so a pool thread reused for unrelated work cannot
                // inline tasks into this scheduler.
                try
                {
                    // Process all available items in the queue.
                    while (true)
                    {
                        Task item;
                        // The empty check and the decrement share the lock that QueueTask uses. A
                        // task queued just after a worker leaves therefore starts a fresh worker
                        // instead of being stranded.
                        lock (_tasks)
                        {
                            // When there are no more items to be processed,
                            // note that we're done processing, and get out.
                            if (_tasks.Count == 0)
                            {
                                --_delegatesQueuedOrRunning;
                                break;
                            }

                            // Get the next item from the queue
                            item = _tasks.First.Value;
                            _tasks.RemoveFirst();
                        }

                        // Execute the task we pulled out of the queue
                        TryExecuteTask(item);
                    }
                }
                finally
                {
                    // We're done processing items on the current thread
                    _currentThreadIsProcessingItems = false;
                }
            }, null);
        }

        // Attempts to execute the specified task on the current thread.
        protected sealed override Boolean TryExecuteTaskInline(Task task, Boolean taskWasPreviouslyQueued)
        {
            // If this thread isn't already processing a task, we don't support inlining
            if (!_currentThreadIsProcessingItems) return false;

            // If the task was previously queued, remove it from the queue
            if (taskWasPreviouslyQueued)
                // Try to run the task.
                if (TryDequeue(task))
                    return TryExecuteTask(task);
                else
                    return false;
            else
                return TryExecuteTask(task);
        }

        // Attempt to remove a previously scheduled task from the scheduler.
        protected sealed override Boolean TryDequeue(Task task)
        {
            // Returns false if a worker has already taken the task, which makes inlining of a
            // queued task fail.
            lock (_tasks) return _tasks.Remove(task);
        }

        // Gets the maximum concurrency level supported by this scheduler.
        public sealed override Int32 MaximumConcurrencyLevel { get { return _maxDegreeOfParallelism; } }

        // Gets an enumerable of the tasks currently scheduled on this scheduler.
        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            Boolean lockTaken = false;
            try
            {
                // TryEnter never blocks. A busy lock yields NotSupportedException, which debuggers
                // treat as the list being unavailable.
                Monitor.TryEnter(_tasks, ref lockTaken);
                if (lockTaken) return _tasks;
                else throw new NotSupportedException();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_tasks);
            }
        }
    }
}
