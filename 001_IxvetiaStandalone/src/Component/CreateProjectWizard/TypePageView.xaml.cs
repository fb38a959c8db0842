namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class TypePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in TypePageViewModel.
        /// </summary>
        public TypePageView()
        {
            InitializeComponent();
        }
    }
}
