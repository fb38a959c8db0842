/*
 * WPF UserControl code-behind whose constructor just calls InitializeComponent to build the
 * control's XAML-declared layout.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
    public partial class ArcGisMapServicesView : UserControl
    {
        public ArcGisMapServicesView()
        {
            InitializeComponent();
        }
    }
}
