/*
 * Code-behind for the wizard summary view. The constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    /// <summary>
    /// Interaction logic for WizardSummaryView.xaml
    /// </summary>
    public partial class WizardSummaryView 
    {
        public WizardSummaryView()
        {
            InitializeComponent();
        }
    }
}
