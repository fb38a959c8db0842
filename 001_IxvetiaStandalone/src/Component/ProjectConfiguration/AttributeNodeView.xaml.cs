using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    /// <summary>
    ///     Interaction logic for AttributeNodeView.xaml
    /// </summary>
    public partial class AttributeNodeView : UserControl
    {
        /// <summary>
        /// Markup-only view: the editors and actions of AttributeNodeViewModel are bound in the
        /// XAML.
        /// </summary>
        public AttributeNodeView()
        {
            // InitializeComponent builds the XAML tree; named elements stay null until it runs.
            InitializeComponent();
        }
    }
}
