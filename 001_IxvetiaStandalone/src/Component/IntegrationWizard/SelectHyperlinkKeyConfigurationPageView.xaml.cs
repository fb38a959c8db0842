/*
 * Code-behind for the hyperlink key configuration page view; it only loads the XAML layout.
 */
namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Windows.Controls;

    public partial class SelectHyperlinkKeyConfigurationPageView : UserControl
    {
        public SelectHyperlinkKeyConfigurationPageView()
        {
            InitializeComponent();
        }
    }
}
