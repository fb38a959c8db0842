/*
 * WPF drag-and-drop contract over IDataObject: check whether a drop is allowed, perform it
 * asynchronously with a copy flag, and supply drag data.
 */
using System.Windows;

namespace Ixvetia.Shared.Helper
{
	public interface IDragDropable
	{
		bool CanDropElements(object targetElement, DropPosition pos, IDataObject dragData);
		System.Threading.Tasks.Task DropElements(object targetElement, DropPosition pos, IDataObject dragData, bool copy);
		object GetDragData();
	}
}
