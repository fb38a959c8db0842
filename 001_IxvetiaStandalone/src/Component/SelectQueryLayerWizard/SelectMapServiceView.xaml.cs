namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard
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
