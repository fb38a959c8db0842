namespace Ixvetia.Standalone.Component.PortalWebMaps
{
    using System.Windows.Controls;

    public partial class SaveWebMapView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SaveWebMapViewModel.
        /// </summary>
        public SaveWebMapView()
        {
            InitializeComponent();
        }
    }
}
