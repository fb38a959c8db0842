using Caliburn.Micro;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ixvetia.Standalone.Shared.Window;

namespace Ixvetia.Standalone
{
    public class IxvetiaWindowManager : WindowManager
    {
        public BaseWindow GetMainWindow(IViewAware shellViewModel)
        {
            // Null if the view model has no view yet or its view is not a dependency object.
            var root = shellViewModel.GetView() as System.Windows.DependencyObject;

            if (root == null) return null;

            return Ixvetia.Shared.Helper.WindowHelper.VisualUpwardSearch<BaseWindow>(root);
        }

        /// <summary>
        ///     In the new standalone version windows are supposed to be independed from the parent.
        ///     All windows should be non-modal.
        /// </summary>
        protected override Window InferOwnerOf(Window window)
        {
            // A BaseWindow gets no owner, so it is not tied to the main window and is not closed
            // or minimised with it.
            if (window is BaseWindow) return null;

            // Other windows are owned by the nearest BaseWindow found by searching upward from the
            // window.
            return Ixvetia.Shared.Helper.WindowHelper.VisualUpwardSearch<BaseWindow>(window);
        }
    }
}
