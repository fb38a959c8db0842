namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    using System.Windows.Controls;

    public partial class ViewLiveLogView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ViewLiveLogViewModel.
        /// </summary>
        public ViewLiveLogView()
        {
            InitializeComponent();
        }
    }
}
