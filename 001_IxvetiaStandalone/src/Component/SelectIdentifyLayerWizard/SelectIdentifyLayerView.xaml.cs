namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard
{
    using System.Windows.Controls;

    public partial class SelectIdentifyLayerView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectIdentifyLayerViewModel.
        /// </summary>
        public SelectIdentifyLayerView()
        {
            InitializeComponent();
        }
    }
}
