/*
 * WPF user control whose content is defined in its XAML; this code-behind only loads that markup.
 */
namespace Ixvetia.Standalone.Component.ShowElementAttributeLocation
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ShowElementAttributeLocationView.xaml
    /// </summary>
    public partial class ShowElementAttributeLocationView : UserControl
    {
        public ShowElementAttributeLocationView()
        {
            // Builds the control's visual tree from the XAML markup.
            this.InitializeComponent();
        }
    }
}
