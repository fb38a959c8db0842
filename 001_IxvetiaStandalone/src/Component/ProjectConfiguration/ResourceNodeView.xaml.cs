/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    /// <summary>
    ///     Interaction logic for ResourceNodeView.xaml
    /// </summary>
    public partial class ResourceNodeView : UserControl
    {
        public ResourceNodeView()
        {
            // Loads the XAML-defined content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
