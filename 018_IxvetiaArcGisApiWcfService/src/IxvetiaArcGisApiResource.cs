namespace Ixvetia.ArcGisApi.WcfService
{
    /// <summary>
    /// Addresses, keys and log texts of the WCF host. The client (003 Strings) builds the same service addresses:
    /// base url + BaseAddressSuffix + service type name.
    /// </summary>
    internal static class IxvetiaArcGisApiResource
    {
        /// <summary>Base url of a named pipe host; {0} is the number from 18787 up.</summary>
        internal static string NetPipeString => "net.pipe://localhost/Ixvetia/{0}";

        /// <summary>Base url of a WSDualHttp host; {0} is the port from 18787 up.</summary>
        internal static string HttpString => "http://localhost:{0}/Ixvetia";

        internal static string BaseAddressSuffix => "/";

        /// <summary>Service pinged on every base url to find the numbers already in use (see NetworkHelper.GetNotAvailablePipeNrs).</summary>
        internal static string IxvetiaWcfServer => "MapService";

        /// <summary>AppDomain data key prefix; 002 reads "ServiceUrl_IDuplexService".</summary>
        internal static string Wcf_key => "ServiceUrl_";

        internal static string Wcf_url_delimiter => ", ";

        internal static string Discovery_Service => "IxvetiaWcfService_";

        internal static string Discovery_Start => "Start";

        internal static string Discovery_End => "End";

        internal static string Discovery_Version => "1.0";

        internal static string WcfServer_Start_Starting_Wcf_Server_for___0__with___1___and_pipe_enabled___2_ => "Starting Wcf Server for {0} with http mode {1} and pipe enabled {2}";

        internal static string WcfServer_Start_Started_Wcf_Server_at___0_ => "Started Wcf Server at {0}";

        internal static string WcfServer_Start_Cannot_open_hosts_on_url___0__Exception___1__ => "Cannot open hosts on url {0}. Exception: {1}";

        internal static string DuplexService_Init_Created_Wcf_Connection_for_Mapservice => "Created Wcf Connection for Mapservice";

        internal static string DuplexService_Init_Closed_Wcf_Connection_for_Mapservice => "Closed Wcf Connection for Mapservice";
    }
}
