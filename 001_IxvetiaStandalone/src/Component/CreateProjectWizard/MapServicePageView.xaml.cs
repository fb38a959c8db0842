namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class MapServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in MapServicePageViewModel.
        /// </summary>
        public MapServicePageView()
        {
            InitializeComponent();
        }
    }
}
