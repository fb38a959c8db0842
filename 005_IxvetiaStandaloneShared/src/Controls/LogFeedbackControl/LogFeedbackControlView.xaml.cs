/*
 * Code-behind for the log feedback view; the constructor loads the XAML layout, and all behaviour
 * sits in the view model.
 */
using Ixvetia.Shared.Helper;
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.LogFeedbackControl
{
    /// <summary>
    /// Interaktionslogik für LogFeedbackControlView.xaml
    /// </summary>
    public partial class LogFeedbackControlView : UserControl
    {
        public LogFeedbackControlView()
        {
            InitializeComponent();
        }
    }
}
