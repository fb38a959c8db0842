namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class SelectCleanupObjectTypeView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectCleanupObjectTypeViewModel.
        /// </summary>
        public SelectCleanupObjectTypeView()
        {
            InitializeComponent();
        }
    }
}
