namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    using System.Windows.Controls;

    public partial class EditLayersSnapLayersPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersSnapLayersPageViewModel.
        /// </summary>
        public EditLayersSnapLayersPageView()
        {
            InitializeComponent();
        }
    }
}
