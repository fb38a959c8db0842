namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    using System.Windows.Controls;

    public partial class EditLayersLayerGeneralPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersLayerGeneralPageViewModel.
        /// </summary>
        public EditLayersLayerGeneralPageView()
        {
            InitializeComponent();
        }
    }
}
