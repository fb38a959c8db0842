namespace Ixvetia.Standalone.Component.Portal
{
    using System.Windows.Controls;

    public partial class PortalManagementView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PortalManagementViewModel.
        /// </summary>
        public PortalManagementView()
        {
            InitializeComponent();
        }
    }
}
