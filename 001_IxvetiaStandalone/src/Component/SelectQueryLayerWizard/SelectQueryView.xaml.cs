namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard
{
    using System.Windows.Controls;

    public partial class SelectQueryView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectQueryViewModel.
        /// </summary>
        public SelectQueryView()
        {
            InitializeComponent();
        }
    }
}
