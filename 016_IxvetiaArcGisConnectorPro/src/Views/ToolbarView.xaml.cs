using System.Windows.Controls;

namespace Ixvetia.ArcGis.Connector.Pro
{
    /// <summary>
    /// View of the ToolbarViewModel custom control (Config.daml content className).
    /// </summary>
    public partial class ToolbarView : UserControl
    {
        public ToolbarView()
        {
            InitializeComponent();
        }
    }
}
