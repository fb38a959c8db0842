namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class SelectWebMapPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectWebMapPageViewModel.
        /// </summary>
        public SelectWebMapPageView()
        {
            InitializeComponent();
        }
    }
}
