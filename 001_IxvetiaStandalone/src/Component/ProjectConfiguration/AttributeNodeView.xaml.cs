using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    /// <summary>
    ///     Interaction logic for AttributeNodeView.xaml
    /// </summary>
    public partial class AttributeNodeView : UserControl
    {
        /// <summary>
        /// Markup-only view: the coordinate fields and both combo boxes exist only as XAML
        /// elements.
        /// </summary>
        public AttributeNodeView()
        {
            // InitializeComponent builds the XAML tree; named elements stay null until it runs.
            InitializeComponent();
        }
    }
}
