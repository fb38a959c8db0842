/*
 * Implements the API's message handler: each message is logged through log4net at a level matching
 * its type and also shown as an ArcGIS Pro notification, and yes/no questions are asked through a
 * framework message box. Messages shown with repeat false are remembered by text, so each such
 * text is logged and shown once per handler instance.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Dialogs;
using System.Collections.Generic;
using System.Windows;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGis.Connector.Pro
{
    public class MessageHandler : IMessageHandler
    {
        private log4net.ILog Logger { get; } = new DefaultLoggerAdapter<ProConnector>();

        /// <summary>
        /// Texts already shown with repeat false, matched by exact string equality; the list only
        /// grows for the lifetime of the handler.
        /// </summary>
        private List<string> AlreadyLoggedMessages { get; } = new List<string>();

        public void ShowMessage(string message, MessageType type, bool repeat = true)
        {
            // With repeat false, a text already recorded returns here before any logging or
            // notification; with repeat true the message always passes and is never recorded.
            if (!repeat && AlreadyLoggedMessages.Contains(message))
                return;

            if (!repeat)
                this.AlreadyLoggedMessages.Add(message);

            // Error and Warning map to their own log levels; every other type is logged as Info.
            if (type == MessageType.Error)
                Logger.Error(message);
            else if (type == MessageType.Warning)
                Logger.Warn(message);
            else
                Logger.Info(message);

            FrameworkApplication.AddNotification(new ArcGIS.Desktop.Framework.Notification()
            {
                Title = $"WebOffice author standalone - {type}",
                Message = message,
                ImageUrl = "pack://application:,,,/Ixvetia.ArcGis.Connector.Pro;component/Images/Resources/wo37_resource.png"
            });
        }

        /// <summary>
        /// Maps the dialog result to null for Cancel, true for Yes and false for anything else.
        /// </summary>
        public bool? ShowYesNoCancelQuestion(string message)
        {
            MessageBoxResult res = ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show(message, "WebOffice author standalone", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

            if (res == MessageBoxResult.Cancel)
                return null;

            else return res == MessageBoxResult.Yes;
        }

        public bool ShowYesNoQuestion(string message)
        {
            MessageBoxResult res = ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show(message, "WebOffice author standalone", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

            return res == MessageBoxResult.Yes;
        }
    }
}
