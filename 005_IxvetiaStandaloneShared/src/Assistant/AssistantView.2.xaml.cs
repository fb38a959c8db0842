/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Assistant
{
    /// <summary>
    /// Interaction logic for AssistantView.xaml
    /// </summary>
    public partial class AssistantView : UserControl
    {
        public AssistantView()
        {
            // Loads the XAML markup; named child elements stay null until this call has run.
            InitializeComponent();
        }
    }
}
