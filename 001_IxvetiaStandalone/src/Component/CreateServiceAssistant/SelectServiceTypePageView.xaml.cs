namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    using System.Windows.Controls;

    public partial class SelectServiceTypePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectServiceTypePageViewModel.
        /// </summary>
        public SelectServiceTypePageView()
        {
            InitializeComponent();
        }
    }
}
