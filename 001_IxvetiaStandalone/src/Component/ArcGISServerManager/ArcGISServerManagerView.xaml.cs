namespace Ixvetia.Standalone.Component.ArcGISServerManager
{
    using System.Windows.Controls;

    public partial class ArcGISServerManagerView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ArcGISServerManagerViewModel.
        /// </summary>
        public ArcGISServerManagerView()
        {
            InitializeComponent();
        }
    }
}
