using System;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.NotificationService;

using LA = Payloads.PayloadDecoder;

namespace Ixvetia.XmlModel.Transformer
{
    /// <summary>
    /// Message for a ConfigurationTransformer
    /// </summary>
    public class ConfigurationTransformerMessage
    {
        /// <summary>
        /// Gets or sets the message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the message type
        /// </summary>
        public ConfigurationTransformerMessageType Type { get; set; }

        /// <summary>
        /// Creates a new message for a ConfigurationTransformer
        /// </summary>
        /// <param name="type">The message type</param>
        /// <param name="message">The message</param>
        public ConfigurationTransformerMessage(ConfigurationTransformerMessageType type, string message)
        {
            this.Message = message;
            this.Type = type;
        }

        /// <summary>
        /// Displays this message as notification
        /// </summary>
        /// <param name="notification">The NotificationService to use</param>
        public void Notify(INotificationService notification)
        {
            // Only Error, Warning and Info are shown; any other type is not shown at all.
            if (this.Type == ConfigurationTransformerMessageType.Error)
                notification.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString(LA.Is()), this.Message));

            if (this.Type == ConfigurationTransformerMessageType.Warning)
                notification.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString(LA.IT()), this.Message));

            if (this.Type == ConfigurationTransformerMessageType.Info)
                notification.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString(LA.It()), this.Message));
        }
    }
}
