namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class CreateDumpView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CreateDumpViewModel.
        /// </summary>
        public CreateDumpView()
        {
            InitializeComponent();
        }
    }
}
