namespace Ixvetia.ArcGisApi.Model.MessageHandler
{
    /// <summary>
    /// Shows messages and questions of a connector Api to the user of its host program.
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// With repeat false a message text is shown only the first time.
        /// </summary>
        void ShowMessage(string message, MessageType type = MessageType.Error, bool repeat = true);

        bool ShowYesNoQuestion(string message);

        /// <summary>
        /// Null when the question was cancelled.
        /// </summary>
        bool? ShowYesNoCancelQuestion(string message);
    }
}
