namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    using System.Windows.Controls;

    public partial class CreateServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CreateServicePageViewModel.
        /// </summary>
        public CreateServicePageView()
        {
            InitializeComponent();
        }
    }
}
