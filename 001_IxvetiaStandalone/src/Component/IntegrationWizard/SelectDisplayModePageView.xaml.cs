/*
 * Code-behind for the display-mode wizard page view; it only loads the XAML layout.
 */
namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Windows.Controls;

    public partial class SelectDisplayModePageView : UserControl
    {
        public SelectDisplayModePageView()
        {
            InitializeComponent();
        }
    }
}
