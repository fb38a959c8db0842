namespace Ixvetia.Standalone.Component.AddLayerAssistant
{
    using System.Windows.Controls;

    public partial class SelectLayersPageView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SelectLayersPageViewModel.
        /// </summary>
        public SelectLayersPageView()
        {
            InitializeComponent();
        }
    }
}
