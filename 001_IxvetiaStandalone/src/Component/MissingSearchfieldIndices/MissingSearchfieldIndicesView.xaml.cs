namespace Ixvetia.Standalone.Component.MissingSearchfieldIndices
{
    using System.Windows.Controls;

    public partial class MissingSearchfieldIndicesView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in MissingSearchfieldIndicesViewModel.
        /// </summary>
        public MissingSearchfieldIndicesView()
        {
            InitializeComponent();
        }
    }
}
