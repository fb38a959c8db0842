using System;
using System.Diagnostics;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Helper
{
    public static class TimeHelper
    {
        private static readonly log4net.ILog log = new DefaultLoggerAdapter(typeof(TimeHelper));

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public delegate void TimedFunction();

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC of the given time (local times are converted to
        /// UTC); without a time, of now.
        /// </summary>
        public static long ToUnixTimestampMs(DateTime? time = null)
        {
            DateTime utc = (time ?? DateTime.UtcNow).ToUniversalTime();
            return (long)(utc - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// Runs the function and logs "text: n ms" at debug level when isLog is set.
        /// </summary>
        public static void MeasureTimeDebug(TimedFunction function, string text = null, bool isLog = false)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            function();
            stopwatch.Stop();
            if (isLog && log.IsDebugEnabled)
            {
                log.Debug($"{text}: {stopwatch.ElapsedMilliseconds} ms");
            }
        }
    }
}
