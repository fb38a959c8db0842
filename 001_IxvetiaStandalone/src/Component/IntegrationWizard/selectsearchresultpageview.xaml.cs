/*
 * A WPF user control whose layout is defined entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public partial class SelectSearchResultPageView : UserControl
    {
        public SelectSearchResultPageView()
        {
            // Builds the elements declared in XAML, so named controls exist only after this call.
            InitializeComponent();
        }
    }
}
