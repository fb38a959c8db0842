namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    using System.Windows.Controls;

    public partial class EditLayersWfsGeneralPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersWfsGeneralPageViewModel.
        /// </summary>
        public EditLayersWfsGeneralPageView()
        {
            InitializeComponent();
        }
    }
}
