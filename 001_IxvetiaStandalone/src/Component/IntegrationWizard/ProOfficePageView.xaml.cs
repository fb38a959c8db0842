/*
 * Code-behind for the ProOffice wizard page view; it only loads the XAML layout.
 */
namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Windows.Controls;

    public partial class ProOfficePageView : UserControl
    {
        public ProOfficePageView()
        {
            InitializeComponent();
        }
    }
}
