namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class ProjectMetaPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ProjectMetaPageViewModel.
        /// </summary>
        public ProjectMetaPageView()
        {
            InitializeComponent();
        }
    }
}
