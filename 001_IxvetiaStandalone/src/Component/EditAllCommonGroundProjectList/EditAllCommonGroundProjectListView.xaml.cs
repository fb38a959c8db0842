namespace Ixvetia.Standalone.Component.EditAllCommonGroundProjectList
{
    using System.Windows.Controls;

    public partial class EditAllCommonGroundProjectListView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in EditAllCommonGroundProjectListViewModel.
        /// </summary>
        public EditAllCommonGroundProjectListView()
        {
            InitializeComponent();
        }
    }
}
