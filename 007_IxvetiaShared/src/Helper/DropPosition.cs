/*
 * Three drop placements relative to a target; Before is the zero default.
 */
namespace Ixvetia.Shared.Helper
{
	public enum DropPosition
	{
		Before,
		In,
		After
	}
}
