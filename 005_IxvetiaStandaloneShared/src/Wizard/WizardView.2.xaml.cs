/*
 * Code-behind whose constructor only builds the XAML-declared control tree through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public partial class WizardView : UserControl
    {
        public WizardView()
        {
            InitializeComponent();
        }
    }
}
