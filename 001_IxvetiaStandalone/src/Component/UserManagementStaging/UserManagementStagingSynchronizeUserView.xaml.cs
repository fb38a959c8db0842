/*
 * Code-behind for a user control that does nothing beyond loading its XAML-defined content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    /// <summary>
    /// Interaktionslogik für UserManagementStagingSynchronizeUserView.xaml
    /// </summary>
    public partial class UserManagementStagingSynchronizeUserView : UserControl
    {
        public UserManagementStagingSynchronizeUserView()
        {
            InitializeComponent();
        }
    }
}
