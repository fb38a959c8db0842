namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Table
{
    using System.Windows.Controls;

    public partial class EditLayersTableEditOperationsPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditLayersTableEditOperationsPageViewModel.
        /// </summary>
        public EditLayersTableEditOperationsPageView()
        {
            InitializeComponent();
        }
    }
}
