namespace Ixvetia.Standalone.Component.CheckAllProjects
{
    using System.Windows.Controls;

    public partial class CheckAllProjectsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CheckAllProjectsViewModel.
        /// </summary>
        public CheckAllProjectsView()
        {
            InitializeComponent();
        }
    }
}
