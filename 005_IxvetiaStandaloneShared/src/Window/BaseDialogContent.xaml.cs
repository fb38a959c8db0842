/*
 * Code-behind for a dialog frame that exposes InnerContent and Title as dependency properties for
 * its XAML, both defaulting to null. A mouse-down handler lets the user drag the hosting window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.Window
{
    /// <summary>
    ///     Interaction logic for BaseDialogContent.xaml
    /// </summary>
    public partial class BaseDialogContent
    {
        public static readonly DependencyProperty InnerContentProperty =
            DependencyProperty.Register("InnerContent", typeof(FrameworkElement), typeof(BaseDialogContent), new UIPropertyMetadata(null));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(BaseDialogContent), new UIPropertyMetadata(null));

        public FrameworkElement InnerContent
        {
            get => (FrameworkElement) GetValue(InnerContentProperty);
            set => SetValue(InnerContentProperty, value);
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public BaseDialogContent()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Walks up the visual tree to the enclosing Window and starts DragMove. WPF throws
                // if DragMove is called without the left button pressed, which is why the button
                // is checked first.
                WindowHelper.VisualUpwardSearch<System.Windows.Window>(this).DragMove();
            }
        }
    }
}
