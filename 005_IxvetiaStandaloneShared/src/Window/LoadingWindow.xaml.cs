/*
 * Code-behind for a loading window that sets Topmost again each time it loses activation, so it
 * returns above other windows.
 */
using System;
using System.Windows;

namespace Ixvetia.Standalone.Shared.Window
{
    /// <summary>
    ///     Interaction logic for LoadingWindow.xaml
    /// </summary>
    public partial class LoadingWindow
    {
        public LoadingWindow()
        {
            InitializeComponent();
            Deactivated += LoadingWindow_Deactivated;
        }

        private void LoadingWindow_Deactivated(object sender, EventArgs e)
        {
            ((BaseWindow) sender).Topmost = true;
        }
    }
}
