namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    using System.Windows.Controls;

    public partial class EditLayersInputFieldsPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersInputFieldsPageViewModel.
        /// </summary>
        public EditLayersInputFieldsPageView()
        {
            InitializeComponent();
        }
    }
}
