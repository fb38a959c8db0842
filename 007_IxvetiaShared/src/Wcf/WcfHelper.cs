using System;
using System.ServiceModel;

using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Wcf
{
    public static class WcfHelper
    {
        private static readonly log4net.ILog log = new DefaultLoggerAdapter<ConfigurationProfile>();

        private static log4net.ILog Log
        {
            get { return log; }
        }

        /// <summary>
        /// Close runs only after execute succeeds. Abort is used for the caught failures because
        /// Close on a faulted channel throws.
        /// </summary>
        public static void WithClient<TClient>(this TClient client, Action<TClient> execute)
            where TClient : class, ICommunicationObject
        {
            try
            {
                execute(client);
                client.Close();
            }
            catch (EndpointNotFoundException e)
            {
                log.Warn(e);
                client.Abort();
            }
            catch (CommunicationException ce)
            {
                log.Warn(ce);
                client.Abort();
            }
            catch (TimeoutException te)
            {
                log.Warn(te);
                client.Abort();
            }
        }
    }
}
