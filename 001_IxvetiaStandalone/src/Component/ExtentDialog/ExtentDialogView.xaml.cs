namespace Ixvetia.Standalone.Component.ExtentDialog
{
    using System.Windows.Controls;

    public partial class ExtentDialogView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in ExtentDialogViewModel.
        /// </summary>
        public ExtentDialogView()
        {
            InitializeComponent();
        }
    }
}
