namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Table
{
    using System.Windows.Controls;

    public partial class EditLayersTableGeneralPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersTableGeneralPageViewModel.
        /// </summary>
        public EditLayersTableGeneralPageView()
        {
            InitializeComponent();
        }
    }
}
