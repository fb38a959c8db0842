using System.Diagnostics;
using System.Linq;

namespace Ixvetia.Standalone
{
    /// <summary>
    /// Keeps the program to one running instance per user session.
    /// </summary>
    public static class SingleApplicationInstanceHelper
    {
        /// <summary>
        /// Ends this process when another process of the same program runs in the same session.
        /// </summary>
        public static void KillApplicationWhenInstanceIsAlreadyRunning()
        {
            var current = Process.GetCurrentProcess();
            if (Process.GetProcessesByName(current.ProcessName).Any(p => p.Id != current.Id && p.SessionId == current.SessionId))
            {
                current.Kill();
            }
        }
    }
}
