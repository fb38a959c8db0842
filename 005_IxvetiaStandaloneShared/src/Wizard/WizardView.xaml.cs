using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Wizard
{
    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView 
    {
        /// <summary>
        /// Caliburn.Micro binds the "CurrentPage" ContentControl to the view model's CurrentPage.
        /// </summary>
        public WizardView()
        {
            InitializeComponent();
        }
    }
}
