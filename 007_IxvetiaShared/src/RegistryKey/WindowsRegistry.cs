/*
 * Wraps Microsoft.Win32 registry keys behind the IRegistryKey and IRegistry interfaces, with
 * WindowsRegistry exposing the real HKEY_CURRENT_USER root. RegistryKeyMock and RegistryMock
 * implement the same interfaces without touching the registry, and a test can assign any
 * IRegistryKey as RegistryMock's CurrentUser.
 */
using Microsoft.Win32;

namespace Ixvetia.Shared.RegistryKey
{
    public class RegistryKey : IRegistryKey
    {
        public RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            Key = key;
        }

        private Microsoft.Win32.RegistryKey Key { get; set; }

        public IRegistryKey CreateSubKey(string path)
        {
            // CreateSubKey opens the subkey if it exists or creates it, and each call returns a
            // fresh wrapper around the result.
            return new RegistryKey(Key.CreateSubKey(path));
        }

        public object GetValue(string name)
        {
            return Key.GetValue(name);
        }

        public string[] GetSubKeyNames()
        {
            return Key.GetSubKeyNames();
        }

        public string GetValueAsString(string name)
        {
            // The "as" cast gives null both for a missing value and for one stored as a non-string
            // type, such as a DWORD.
            return Key.GetValue(name) as string;
        }
    }

    public class RegistryKeyMock : IRegistryKey
    {
        /// <summary>
        /// The members are virtual, so a subclass overrides only what a test needs and the rest
        /// stay empty.
        /// </summary>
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
        private IRegistryKey currentUser;

        public IRegistryKey CurrentUser
        {
            get { return currentUser; }
            set { currentUser = value; }
        }
    }

    public class WindowsRegistry : IRegistry
    {
        public IRegistryKey CurrentUser
        {
            // Every read builds a new wrapper around the current user root key.
            get { return new RegistryKey(Registry.CurrentUser); }
        }
    }
}
