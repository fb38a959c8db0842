/*
 * Times method calls with the using pattern and accumulates totals per method. A MethodExecution
 * starts its Stopwatch when constructed; when disposed, it stops the Stopwatch and passes itself
 * to SimplePerformanceChecker.Log. MethodExecutionInfo keeps one method's call count and summed
 * duration, updated under a lock.
 */
namespace Ixvetia.Shared.Debug
{
    using System;
    using System.Diagnostics;

    public class MethodExecution : IDisposable
    {
        private readonly SimplePerformanceChecker performanceChecker;
        private readonly string methodName;
        private Stopwatch stopwatch;

        public MethodExecution(string methodName, SimplePerformanceChecker performanceChecker)
        {
            this.methodName = methodName;
            this.performanceChecker = performanceChecker;
            this.stopwatch = new Stopwatch();
            this.stopwatch.Start();
        }

        public TimeSpan Duration => this.stopwatch.Elapsed;

        public string MethodName => this.methodName;

        /// <summary>
        /// Each Dispose call logs again, so disposing twice reports the same execution twice.
        /// </summary>
        public void Dispose()
        {
            this.stopwatch.Stop();
            this.performanceChecker.Log(this);
        }
    }

    public class MethodExecutionInfo
    {
        private string name;
        private int count;
        private TimeSpan duration;
        private object locker = new object();

        public MethodExecutionInfo(string methodName)
        {
            this.name = methodName;
            this.count = 0;
            this.duration = TimeSpan.Zero;
        }

        public TimeSpan Duration => this.duration;

        public int Count => this.count;

        public string MethodName => this.name;

        /// <summary>
        /// Example: Increase(10 ms) then Increase(30 ms) gives Count 2 and Duration 40 ms. The lock
        /// keeps the count and the sum in step across threads.
        /// </summary>
        public void Increase(TimeSpan duration)
        {
            lock (this.locker)
            {
                this.count++;
                this.duration = this.duration.Add(duration);
            }
        }
    }
}
