/*
 * Tree node contract with a settable multi-selection flag and a link to the parent selection
 * element.
 */
namespace Ixvetia.Shared.Helper
{
	public interface IMultiSelectableTreeModelElement
	{
		bool IsMultiSelected { get; set; }
		IMultiSelectableTreeModelElement ParentElementSelection { get; }
	}
}
