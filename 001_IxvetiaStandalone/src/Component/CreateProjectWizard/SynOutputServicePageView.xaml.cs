namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class SynOutputServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SynOutputServicePageViewModel.
        /// </summary>
        public SynOutputServicePageView()
        {
            InitializeComponent();
        }
    }
}
