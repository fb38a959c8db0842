using System;

namespace Ixvetia.ArcGisApi.WcfService
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The type's name without the generic arity suffix ("DuplexService`1" gives "DuplexService"); used as the last part of a service address.
        /// </summary>
        public static string GetTypeNameWithoutGenericArity(this Type type)
        {
            string name = type.Name;
            int index = name.IndexOf('`');
            return index < 0 ? name : name.Substring(0, index);
        }
    }
}
