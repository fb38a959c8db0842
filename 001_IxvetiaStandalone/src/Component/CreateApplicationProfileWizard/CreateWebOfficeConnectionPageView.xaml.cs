namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    using System.Windows.Controls;

    public partial class CreateWebOfficeConnectionPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CreateWebOfficeConnectionPageViewModel.
        /// </summary>
        public CreateWebOfficeConnectionPageView()
        {
            InitializeComponent();
        }
    }
}
