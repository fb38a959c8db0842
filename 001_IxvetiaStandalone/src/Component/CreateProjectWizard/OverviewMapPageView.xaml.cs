namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class OverviewMapPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in OverviewMapPageViewModel.
        /// </summary>
        public OverviewMapPageView()
        {
            InitializeComponent();
        }
    }
}
