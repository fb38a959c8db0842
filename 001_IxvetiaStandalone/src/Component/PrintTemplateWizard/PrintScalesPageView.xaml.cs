namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Windows.Controls;

    public partial class PrintScalesPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PrintScalesPageViewModel.
        /// </summary>
        public PrintScalesPageView()
        {
            InitializeComponent();
        }
    }
}
