namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Windows.Controls;

    public partial class SelectIntegrationTypePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectIntegrationTypePageViewModel.
        /// </summary>
        public SelectIntegrationTypePageView()
        {
            InitializeComponent();
        }
    }
}
