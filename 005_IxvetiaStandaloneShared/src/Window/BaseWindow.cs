/*
 * Adds no members of its own to PerMonitorDPIWindow.
 */
namespace Ixvetia.Standalone.Shared.Window
{
    public class BaseWindow : PerMonitorDPIWindow
    {
    }
}
