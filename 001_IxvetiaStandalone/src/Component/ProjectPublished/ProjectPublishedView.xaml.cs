namespace Ixvetia.Standalone.Component.ProjectPublished
{
    using System.Windows.Controls;

    public partial class ProjectPublishedView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ProjectPublishedViewModel.
        /// </summary>
        public ProjectPublishedView()
        {
            InitializeComponent();
        }
    }
}
