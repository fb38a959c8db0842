using System.Windows.Controls;

namespace Ixvetia.ArcGis.Connector.Pro
{
    /// <summary>
    /// View of the SynchronizeViewModel custom control (Config.daml content className).
    /// </summary>
    public partial class SynchronizeView : UserControl
    {
        public SynchronizeView()
        {
            InitializeComponent();
        }
    }
}
