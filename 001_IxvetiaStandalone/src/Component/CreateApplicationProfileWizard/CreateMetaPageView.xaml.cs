namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    using System.Windows.Controls;

    public partial class CreateMetaPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CreateMetaPageViewModel.
        /// </summary>
        public CreateMetaPageView()
        {
            InitializeComponent();
        }
    }
}
