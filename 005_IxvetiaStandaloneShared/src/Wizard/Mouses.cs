using System.Windows.Input;

namespace Ixvetia.Standalone.Shared.Wizard
{
    /// <summary>
    /// The mouse cursors the wizard shows while busy and when idle.
    /// </summary>
    public static class Mouses
    {
        public static Cursor WAIT => Cursors.Wait;

        public static Cursor ARROW => Cursors.Arrow;
    }
}
