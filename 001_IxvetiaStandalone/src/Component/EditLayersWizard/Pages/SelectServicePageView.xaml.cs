namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    using System.Windows.Controls;

    public partial class SelectServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectServicePageViewModel.
        /// </summary>
        public SelectServicePageView()
        {
            InitializeComponent();
        }
    }
}
