namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    using System.Windows.Controls;

    public partial class SetServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SetServicePageViewModel.
        /// </summary>
        public SetServicePageView()
        {
            InitializeComponent();
        }
    }
}
