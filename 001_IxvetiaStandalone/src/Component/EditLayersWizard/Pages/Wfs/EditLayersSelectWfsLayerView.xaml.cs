namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    using System.Windows.Controls;

    public partial class EditLayersSelectWfsLayerView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersSelectWfsLayerViewModel.
        /// </summary>
        public EditLayersSelectWfsLayerView()
        {
            InitializeComponent();
        }
    }
}
