namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    using System.Windows.Controls;

    public partial class PopupOptionsView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PopupOptionsViewModel.
        /// </summary>
        public PopupOptionsView()
        {
            InitializeComponent();
        }
    }
}
