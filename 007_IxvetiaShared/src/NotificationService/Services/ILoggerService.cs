/*
 * Four log levels that the notification service maps notification types onto.
 */
namespace Ixvetia.Shared.NotificationService.Services
{
    public interface ILoggerService
    {
        void Error(string message);

        void Info(string message);

        void Warn(string message);

        void Debug(string message);
    }
}
