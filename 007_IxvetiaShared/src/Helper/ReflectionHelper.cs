using System.Reflection;

namespace Ixvetia.Shared.Helper
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Calls the public instance method of that name whose parameters fit the arguments and
        /// returns its result (null for void). Throws when there is no such method.
        /// </summary>
        public static object InvokeMethod(object target, string methodName, object[] arguments)
        {
            return target.GetType().InvokeMember(methodName,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, target, arguments);
        }
    }
}
