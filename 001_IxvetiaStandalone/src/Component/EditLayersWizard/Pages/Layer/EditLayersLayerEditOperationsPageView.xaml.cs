namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    using System.Windows.Controls;

    public partial class EditLayersLayerEditOperationsPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersLayerEditOperationsPageViewModel.
        /// </summary>
        public EditLayersLayerEditOperationsPageView()
        {
            InitializeComponent();
        }
    }
}
