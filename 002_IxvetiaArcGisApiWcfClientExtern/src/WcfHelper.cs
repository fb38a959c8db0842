/*
 * Builds a named-pipe duplex client whose endpoint address comes from the current AppDomain's
 * data, and runs work on a communication object, closing it on success and aborting it on failure.
 * The address slot must be set before GetDuplexClient is called.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.Extern.Exception;

namespace Ixvetia.ArcGisApi.WcfClient.Extern
{
    public static class WcfHelper
    {
        /// <summary>
        /// One binding is shared by every client. Security is off, and messages and buffers may
        /// reach Int32.MaxValue bytes, with the buffer pool capped at 512 KB.
        /// </summary>
        private static readonly Binding _BindingBindingPipe = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
        {
            MaxReceivedMessageSize = Int32.MaxValue, MaxBufferPoolSize = 512 * 1024, MaxBufferSize = Int32.MaxValue
        };

        public static string DuplexServiceUrlName => "ServiceUrl_IDuplexService";
        public static TimeSpan TimeOutWCFClient => TimeSpan.FromSeconds(6);

        public static DuplexServiceClient GetDuplexClient()
        {
            var duplexServiceUrl = AppDomain.CurrentDomain.GetData(DuplexServiceUrlName)?.ToString();

            // If the slot is missing, the connector service is treated as not running, and no
            // channel is built.
            if (duplexServiceUrl == null)
            {
                throw new WebOfficeAuthorMissingException(
                    "WebOffice author standalone connector service is not running");
            }

            var client = new DuplexServiceClient(new InstanceContext(new EmptyCallbackClient()), _BindingBindingPipe,
                    new EndpointAddress(duplexServiceUrl))
                {
                    // Sending and opening give up after six seconds, but receiving has no time
                    // limit.
                    Endpoint =
                    {
                        Binding =
                        {
                            ReceiveTimeout = TimeSpan.MaxValue,
                            SendTimeout = TimeOutWCFClient,
                            OpenTimeout = TimeOutWCFClient
                        }
                    }
                };
            return client;
        }

        public static void Using<T>(this T client, Action<T> work, Action exception = null)
            where T : ICommunicationObject
        {
            // A faulted client skips the work, and only the optional exception callback runs;
            // nothing is thrown.
            if (client.State != CommunicationState.Faulted)
            {
                try
                {
                    work(client);

                    //Safe to release connection
                    try
                    {
                        client.Close();
                    }
                    catch (System.Exception)
                    {
                        //Connection might be already close
                    }
                }
                catch (System.Exception)
                {
                    // A failure inside work aborts the channel and rethrows the original exception
                    // to the caller.
                    client.Abort();
                    throw;
                }
            }
            else
            {
                if (exception != null) exception();
            }
        }
    }
}
