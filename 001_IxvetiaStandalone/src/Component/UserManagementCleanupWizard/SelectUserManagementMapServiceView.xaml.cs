/*
 * Code-behind for a WPF user control whose visual content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    /// <summary>
    ///   Interaction logic for SelectUserManagementMapServiceView.xaml
    /// </summary>
    public partial class SelectUserManagementMapServiceView
        :UserControl
    {
        public SelectUserManagementMapServiceView()
        {
            // Loads the XAML-declared content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
