using log4net;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.NotificationService.Services
{
    /// <summary>
    /// A Shared Thread safe logger service to perform logging
    /// </summary>
    public class LoggerService : ILoggerService
    {
        /// <summary>
        /// The logger is built through DefaultLoggerAdapter, so every message from this service
        /// passes through RemovePasswordFilter before log4net writes it. The log4net logger is
        /// named after LoggerService, not after the class that called it, so every message appears
        /// under one logger name.
        /// </summary>
        private readonly ILog m_logger = new DefaultLoggerAdapter<LoggerService>();
        
        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="message">The message to log</param>
        public void Error(string message)
        {
            m_logger.Error(message);
        }

        /// <summary>
        /// Logs an info message.
        /// </summary>
        /// <param name="message">The message to log</param>
        public void Info(string message)
        {
            m_logger.Info(message);
        }

        /// <summary>
        /// Logs a warn message.
        /// </summary>
        /// <param name="message">The message to log</param>
        public void Warn(string message)
        {
            m_logger.Warn(message);
        }

        /// <summary>
        /// Logs a debug message.
        /// </summary>
        /// <param name="message">The message to log</param>        
        public void Debug(string message)
        {
            m_logger.Debug(message);
        }
    }
}
