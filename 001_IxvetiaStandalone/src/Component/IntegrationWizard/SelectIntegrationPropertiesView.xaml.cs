namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Windows.Controls;

    public partial class SelectIntegrationPropertiesView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectIntegrationPropertiesViewModel.
        /// </summary>
        public SelectIntegrationPropertiesView()
        {
            InitializeComponent();
        }
    }
}
