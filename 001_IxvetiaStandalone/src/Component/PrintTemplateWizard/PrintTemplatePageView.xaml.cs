namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Windows.Controls;

    public partial class PrintTemplatePageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PrintTemplatePageViewModel.
        /// </summary>
        public PrintTemplatePageView()
        {
            InitializeComponent();
        }
    }
}
