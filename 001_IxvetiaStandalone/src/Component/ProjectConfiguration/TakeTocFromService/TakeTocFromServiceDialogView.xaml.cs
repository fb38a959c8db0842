namespace Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService
{
    using System.Windows.Controls;

    public partial class TakeTocFromServiceDialogView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in TakeTocFromServiceDialogViewModel.
        /// </summary>
        public TakeTocFromServiceDialogView()
        {
            InitializeComponent();
        }
    }
}
