namespace Ixvetia.Shared.ContextMenu
{
    /// <summary>
    /// Base of the parameters a context menu element passes to its command.
    /// </summary>
    public abstract class CommandParameter
    {
    }
}
