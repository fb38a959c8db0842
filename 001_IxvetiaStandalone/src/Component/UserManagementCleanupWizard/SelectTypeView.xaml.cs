namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class SelectTypeView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectTypeViewModel.
        /// </summary>
        public SelectTypeView()
        {
            InitializeComponent();
        }
    }
}
