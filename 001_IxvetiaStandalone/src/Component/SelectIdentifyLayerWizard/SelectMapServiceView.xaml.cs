namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard
{
    using System.Windows.Controls;

    public partial class SelectMapServiceView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectMapServiceViewModel.
        /// </summary>
        public SelectMapServiceView()
        {
            InitializeComponent();
        }
    }
}
