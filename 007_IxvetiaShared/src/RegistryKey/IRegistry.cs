/*
 * Registry root abstraction exposing only the current-user key as an IRegistryKey.
 */
namespace Ixvetia.Shared.RegistryKey
{
	public interface IRegistry
	{
		IRegistryKey CurrentUser { get; }
	}
}
