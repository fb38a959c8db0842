namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    using System.Windows.Controls;

    public partial class BaseMapPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in BaseMapPageViewModel.
        /// </summary>
        public BaseMapPageView()
        {
            InitializeComponent();
        }
    }
}
