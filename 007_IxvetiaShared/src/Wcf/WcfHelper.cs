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

        /// <summary>
        /// Runs work on the client and closes it. On any failure the client is aborted and the
        /// exception handed to the exception callback, or rethrown when there is none.
        /// </summary>
        public static void Using<TClient>(this TClient client, Action<TClient> work, Action<Exception> exception = null)
            where TClient : ICommunicationObject
        {
            try
            {
                work(client);
                client.Close();
            }
            catch (Exception e)
            {
                client.Abort();
                if (exception == null)
                {
                    throw;
                }
                exception(e);
            }
        }
    }
}
