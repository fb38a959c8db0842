namespace Ixvetia.Standalone.Component.LayerTableMapping
{
    using System.Windows.Controls;

    public partial class LayerTableMappingView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in LayerTableMappingViewModel.
        /// </summary>
        public LayerTableMappingView()
        {
            InitializeComponent();
        }
    }
}
