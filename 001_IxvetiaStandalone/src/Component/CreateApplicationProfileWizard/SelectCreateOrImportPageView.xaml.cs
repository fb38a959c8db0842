/*
 * WPF code-behind for a user control whose only logic builds its XAML-declared content when
 * constructed.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    /// <summary>
    /// Interaction logic for SelectCreateOrImportPageView.xaml
    /// </summary>
    public partial class SelectCreateOrImportPageView : UserControl
    {
        public SelectCreateOrImportPageView()
        {
            // Loads the paired XAML markup; skipping it leaves the control empty.
            InitializeComponent();
        }
    }
}
