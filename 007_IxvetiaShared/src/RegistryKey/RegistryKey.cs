/*
 * Wraps the Win32 registry behind IRegistryKey and IRegistry so callers can be given either the
 * real Windows registry or mocks. WindowsRegistry builds a new wrapper around the current-user
 * hive on every read, and CreateSubKey wraps the key it gets back in another wrapper. The mocks
 * return null or an empty array, and their members are virtual so they can be overridden.
 */
using Microsoft.Win32;

namespace Ixvetia.Shared.RegistryKey
{
  public class RegistryKey : IRegistryKey
  {
    private Microsoft.Win32.RegistryKey _registryKey { get; set; }

    public RegistryKey(Microsoft.Win32.RegistryKey key)
    {
      _registryKey = key;
    }

    public IRegistryKey CreateSubKey(string path)
    {
      var mRegKey = _registryKey.CreateSubKey(path);
      return new RegistryKey(mRegKey);
    }

    public object GetValue(string name)
    {
      return _registryKey.GetValue(name);
    }

    public string[] GetSubKeyNames()
    {
      return _registryKey.GetSubKeyNames();
    }

    public string GetValueAsString(string name)
    {
      // The "as" cast gives null instead of throwing when the value is missing or stored as a
      // non-string type, such as a DWORD.
      return _registryKey.GetValue(name) as string;
    }
  }

  public class RegistryKeyMock : IRegistryKey
  {
    public virtual IRegistryKey CreateSubKey(string path)
    {
      return null;
    }

    public virtual string[] GetSubKeyNames()
    {
      return new string[0];
    }

    public virtual object GetValue(string name)
    {
      return null;
    }

    public virtual string GetValueAsString(string name)
    {
      return null;
    }
  }

  public class RegistryMock : IRegistry
  {
    public IRegistryKey CurrentUser { get; set; }
  }

  public class WindowsRegistry : IRegistry
  {
    public IRegistryKey CurrentUser
    {
      get
      {
        return new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
      }
    }
  }
}
