/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox
{
	/// <summary>
	/// View des WebOfficeErrorbox
	/// </summary>
	public partial class WebOfficeErrorBoxView : UserControl
	{
		public WebOfficeErrorBoxView()
		{
			InitializeComponent();
		}
	}
}
