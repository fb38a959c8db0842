namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    using System.Windows.Controls;

    public partial class CreateUmdbView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in CreateUmdbViewModel.
        /// </summary>
        public CreateUmdbView()
        {
            InitializeComponent();
        }
    }
}
