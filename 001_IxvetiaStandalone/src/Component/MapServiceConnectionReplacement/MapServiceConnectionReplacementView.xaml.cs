namespace Ixvetia.Standalone.Component.MapServiceConnectionReplacement
{
    using System.Windows.Controls;

    public partial class MapServiceConnectionReplacementView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in MapServiceConnectionReplacementViewModel.
        /// </summary>
        public MapServiceConnectionReplacementView()
        {
            InitializeComponent();
        }
    }
}
