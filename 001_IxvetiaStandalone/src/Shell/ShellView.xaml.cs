using Ixvetia.Standalone.Shared.Window;

namespace Ixvetia.Standalone.Shell
{
    public partial class ShellView : BaseWindow
    {
    }
}
