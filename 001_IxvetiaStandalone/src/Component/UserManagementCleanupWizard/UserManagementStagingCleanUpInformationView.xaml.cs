namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class UserManagementStagingCleanUpInformationView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in UserManagementStagingCleanUpInformationViewModel.
        /// </summary>
        public UserManagementStagingCleanUpInformationView()
        {
            InitializeComponent();
        }
    }
}
