/*
 * Contract exposing an untyped parent object and an integer position inside it.
 */
namespace Ixvetia.Shared.Common
{
	public interface WithParent
	{
		object Parent { get; }
		int IndexInParent { get; }
	}
}
