/*
 * Key abstraction that creates subkeys, reads values raw or as strings, and lists subkey names.
 */
namespace Ixvetia.Shared.RegistryKey
{
	public interface IRegistryKey
	{
		IRegistryKey CreateSubKey(string path);
		object GetValue(string name);
		string GetValueAsString(string name);
		string[] GetSubKeyNames();
	}
}
