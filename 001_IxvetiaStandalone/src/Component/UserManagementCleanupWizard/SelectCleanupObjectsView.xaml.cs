namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class SelectCleanupObjectsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectCleanupObjectsViewModel.
        /// </summary>
        public SelectCleanupObjectsView()
        {
            InitializeComponent();
        }
    }
}
