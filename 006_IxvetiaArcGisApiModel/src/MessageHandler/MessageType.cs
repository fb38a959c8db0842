namespace Ixvetia.ArcGisApi.Model.MessageHandler
{
    /// <summary>
    /// Kind of a message passed to an IMessageHandler.
    /// </summary>
    public enum MessageType
    {
        Error,
        Warning,
        Status,
        Ok,
        DEBUG,

        ERROR = Error,
        Failure = DEBUG,
    }
}
