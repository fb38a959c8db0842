/*
 * WPF code-behind whose constructor just loads the control's XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public partial class WizardSummaryView : UserControl
    {
        public WizardSummaryView()
        {
            InitializeComponent();
        }
    }
}
