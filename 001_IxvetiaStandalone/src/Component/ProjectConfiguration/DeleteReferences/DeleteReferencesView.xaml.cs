/*
 * Code-behind for a BaseWindow subclass whose layout is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Ixvetia.Standalone.Shared.Window;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;

public partial class DeleteReferencesView : BaseWindow
{
	public DeleteReferencesView()
	{
		// Builds the XAML-defined content; without this call the view stays empty.
		InitializeComponent();
	}
}
