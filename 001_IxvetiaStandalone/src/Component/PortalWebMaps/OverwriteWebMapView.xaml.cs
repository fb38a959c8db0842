namespace Ixvetia.Standalone.Component.PortalWebMaps
{
    using System.Windows.Controls;

    public partial class OverwriteWebMapView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in OverwriteWebMapViewModel.
        /// </summary>
        public OverwriteWebMapView()
        {
            InitializeComponent();
        }
    }
}
