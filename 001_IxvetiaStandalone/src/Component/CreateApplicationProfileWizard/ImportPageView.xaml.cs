namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    using System.Windows.Controls;

    public partial class ImportPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ImportPageViewModel.
        /// </summary>
        public ImportPageView()
        {
            InitializeComponent();
        }
    }
}
