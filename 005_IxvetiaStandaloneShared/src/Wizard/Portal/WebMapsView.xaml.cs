using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard.Portal
{
    /// <summary>
    /// Interaction logic for WebMapsView.xaml
    /// </summary>
    public partial class WebMapsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML, which declares no content.
        /// </summary>
        public WebMapsView()
        {
            InitializeComponent();
        }
    }
}
