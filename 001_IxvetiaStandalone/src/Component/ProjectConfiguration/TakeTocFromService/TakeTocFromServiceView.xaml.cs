namespace Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService
{
    using System.Windows.Controls;

    public partial class TakeTocFromServiceView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in TakeTocFromServiceViewModel.
        /// </summary>
        public TakeTocFromServiceView()
        {
            InitializeComponent();
        }
    }
}
