namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Windows.Controls;

    public partial class SettingsPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SettingsPageViewModel.
        /// </summary>
        public SettingsPageView()
        {
            InitializeComponent();
        }
    }
}
