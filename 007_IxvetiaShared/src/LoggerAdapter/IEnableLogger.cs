namespace Ixvetia.Shared.LoggerAdapter
{
    /// <summary>
    /// Marker for classes that get their logger through IEnableLoggerExtensions.Log().
    /// </summary>
    public interface IEnableLogger
    {
    }
}
