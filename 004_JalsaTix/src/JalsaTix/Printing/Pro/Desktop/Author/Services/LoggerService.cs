/*
 * Forwards debug, error, info and warning messages to a single log4net logger named LoggerService.
 * Each call first asks the module to initialise logging. That setup runs only until it succeeds,
 * and failures are swallowed, so a message still goes to log4net even when setup failed.
 */
using Ixvetia.Shared.NotificationService.Services;

namespace JalsaTix.Printing.Pro.Desktop.Author.Services
{
    public class LoggerService : ILoggerService
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger("LoggerService");

        public void Debug(string message)
        {
            PrintingAuthorModule.Current.DoInitializeLogger();
            Log.Debug(message);
        }

        public void Error(string message)
        {
            PrintingAuthorModule.Current.DoInitializeLogger();
            Log.Error(message);
        }

        public void Info(string message)
        {
            PrintingAuthorModule.Current.DoInitializeLogger();
            Log.Info(message);
        }

        public void Warn(string message)
        {
            PrintingAuthorModule.Current.DoInitializeLogger();
            Log.Warn(message);
        }
    }
}
