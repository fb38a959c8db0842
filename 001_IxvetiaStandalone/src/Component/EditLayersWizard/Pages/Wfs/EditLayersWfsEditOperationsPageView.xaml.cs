namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    using System.Windows.Controls;

    public partial class EditLayersWfsEditOperationsPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersWfsEditOperationsPageViewModel.
        /// </summary>
        public EditLayersWfsEditOperationsPageView()
        {
            InitializeComponent();
        }
    }
}
