namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Windows.Controls;

    public partial class PrintServicePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PrintServicePageViewModel.
        /// </summary>
        public PrintServicePageView()
        {
            InitializeComponent();
        }
    }
}
