namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    using System.Windows.Controls;

    public partial class EditLayersSelectLayerView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersSelectLayerViewModel.
        /// </summary>
        public EditLayersSelectLayerView()
        {
            InitializeComponent();
        }
    }
}
