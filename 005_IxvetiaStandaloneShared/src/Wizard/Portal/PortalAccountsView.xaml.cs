using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard.Portal
{
    /// <summary>
    /// Interaction logic for PortalAccountsView.xaml
    /// </summary>
    public partial class PortalAccountsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PortalAccountsView"/> class.
        /// </summary>
        public PortalAccountsView() => this.InitializeComponent();
    }
}
