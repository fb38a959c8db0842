using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Shared.Helper.Network
{
    public static class NetworkHelper
    {
        public static List<int> GetNotAvailablePorts(IEnumerable<int> portsToTry)
        {
            portsToTry = portsToTry.OrderBy(x => x);
            // Evaluate the current system tcp listeners. This is the same information provided
            // by the netstat command line application, just in .Net strongly-typed object
            // form. Every port to try that is already listened on is returned.
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            IPEndPoint[] listeners = ipGlobalProperties.GetActiveTcpListeners();
            // Only active TCP listeners count, not UDP or outgoing connections. Each port appears
            // once, in the order of the listener table rather than sorted.
            return listeners.Select(l => l.Port).Where(l => portsToTry.Contains(l)).Distinct().ToList();
        }

        public static bool IsPipeServiceAvailable(string url, string serviceName, Func<string, bool> isServiceAvailable)
        {
            // The SecureToken resource pattern combines the url and service name. The callback
            // alone decides availability.
            url = string.Format(GlobalisationResources.SecureToken, url, serviceName);
            return isServiceAvailable(url);
        }

        /// <summary>
        /// Returns the used numbers that were provided in the <paramref name="numberToTry"/> parameter.
        /// Already in use numbers will be returned as already used and can not be used to open the define pipe.
        /// </summary>
        /// <param name="pipeName">For example the result of <see cref="WCFHelper.ExtensionPipePattern{T}"/></param>
        /// <param name="numberToTry">List of numbers to check.</param>
        /// <param name="isServiceAvailable">Provide a function to test if a pipe uri is available to freely choose a transport plugin</param>
        public static List<int> GetNotAvailablePipeNrs(string pipeName, string serviceName, IEnumerable<int> numberToTry, Func<string, bool> isServiceAvailable)
        {
            numberToTry = numberToTry.OrderBy(x => x);
            List<int> result = new List<int>();

            foreach (int number in numberToTry)
            {
                // pipeName must be a format string with a {0} placeholder for the number.
                if (NetworkHelper.IsPipeServiceAvailable(string.Format(pipeName, number), serviceName,
                    isServiceAvailable))
                {
                    result.Add(number);
                }
            }

            return result.Distinct().ToList();
        }
    }
}
