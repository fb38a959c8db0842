namespace Ixvetia.ArcGisApi.WcfClient
{
    /// <summary>
    /// Service addresses and log texts of the WCF client. The addresses follow the server (018 WcfServer):
    /// base url (from the discovery beacon) + "/" + service type name.
    /// </summary>
    internal static class Strings
    {
        internal static string WcfAddressService => "/DuplexService";

        internal static string WcfAddressMapTemplate => "{0}/MapService";

        internal static string WcfAddressServiceManagerTemplate => "{0}/ServiceManagerService";

        internal static string WcfClientErrorConnectApiVersionNotMatchingTemplate => "Api version {0} of the wcf service does not match the client api version {1}";

        internal static string WcfClientErrorPingTemplate => "Ping of the wcf service failed: {0}";

        internal static string WcfClientDebugTickReceivedTemplate => "Wcf tick received from {0} ({1})";

        internal static string WcfClientDebugTickNoResponseTemplate => "Wcf tick without response from {0} ({1})";

        internal static string WcfClientDebugSubscribedTemplate => "Subscribed to wcf service {0} ({1})";
    }

    /// <summary>
    /// Message texts of the WCF client.
    /// </summary>
    internal static class Resources
    {
        internal static string WcfTcpConnection => "No wcf connection to the http connector available ({0})";
    }
}
