namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Windows.Controls;

    public partial class OutputFormatPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in OutputFormatPageViewModel.
        /// </summary>
        public OutputFormatPageView()
        {
            InitializeComponent();
        }
    }
}
