namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard
{
    using System.Windows.Controls;

    public partial class SelectServiceTypeView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectServiceTypeViewModel.
        /// </summary>
        public SelectServiceTypeView()
        {
            InitializeComponent();
        }
    }
}
