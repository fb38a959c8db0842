namespace Ixvetia.Standalone.Component.SetWebOfficeTexts
{
    using System.Windows.Controls;

    public partial class SetWebOfficeTextsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in SetWebOfficeTextsViewModel.
        /// </summary>
        public SetWebOfficeTextsView()
        {
            InitializeComponent();
        }
    }
}
