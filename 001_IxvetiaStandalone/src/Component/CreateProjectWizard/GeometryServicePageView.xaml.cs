namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class GeometryServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in GeometryServicePageViewModel.
        /// </summary>
        public GeometryServicePageView()
        {
            InitializeComponent();
        }
    }
}
