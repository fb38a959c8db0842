namespace Ixvetia.Standalone.Component.UmdbInformation
{
    using System.Windows.Controls;

    public partial class UmdbInformationView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in UmdbInformationViewModel.
        /// </summary>
        public UmdbInformationView()
        {
            InitializeComponent();
        }
    }
}
