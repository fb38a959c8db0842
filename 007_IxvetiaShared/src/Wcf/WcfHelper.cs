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
        /// Runs work on the client and closes it. A failed work is tried again, up to nrOfTries
        /// times in all, while the client is not faulted. On the last failure the client is
        /// aborted and the exception handed to the exception callback, or rethrown when there is
        /// none.
        /// </summary>
        public static void Using<TClient>(this TClient client, Action<TClient> work, Action<Exception> exception = null, int nrOfTries = 1)
            where TClient : ICommunicationObject
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    work(client);
                    client.Close();
                    return;
                }
                catch (Exception e)
                {
                    if (attempt < nrOfTries && client.State != CommunicationState.Faulted)
                    {
                        Log.Warn(e);
                        continue;
                    }
                    client.Abort();
                    if (exception == null)
                    {
                        throw;
                    }
                    exception(e);
                    return;
                }
            }
        }
    }
}
