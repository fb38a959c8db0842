using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared.Enums;
using Ixvetia.ArcGisApi.WcfService.Pro;

namespace Ixvetia.ArcGisApi.WcfService.Pro
{
    public class WcfServerPro : WcfServer, IDisposable
    {
        /// <summary>
        /// Resolved from the container on each access. RegisterModel registers one instance, so all
        /// callers share the same API object.
        /// </summary>
        public ApiPro ApiInstance { get { return UnityServiceHostFactory.UnityContainer.Resolve<ApiPro>(); } }
        
        /// <summary>
        /// A second call after the server has started does nothing. The WCF host is opened only
        /// after the first map model has been built, so a client connecting right away already gets
        /// the maps.
        /// </summary>
        public void Start(bool startApi=true)
        {
            if (Started) return;
            //Make the server accesable from the API
            ApiInstance.WcfServerPro = this;
            if(startApi) ApiInstance.Start();
            //Make sure that maps are synchronised before starting the server
            try
            {
                //The map service need to be synchronised
                ApiInstance.GetSynchronisedMapModelAsync(false).ContinueWith(t =>
                {
                    try
                    {
                        // A failed synchronisation is reported; the host starts anyway, as the
                        // periodic synchronisation of the started API builds the maps later
                        if (t.Exception != null)
                        {
                            ApiInstance.MessageHandler?.ShowMessage(t.Exception.InnerException.Message + "\n\n" + t.Exception.InnerException.StackTrace);
                        }
                        // The contracts are the shared references between client and server
                        //The services are implementations of the contracts           
                        var contractServicePairs = new Dictionary<Type, Type>()
                        {
                            { typeof(IDuplexService), typeof(DuplexService) },
                            { typeof(IMapService), typeof(MapService) }
                        };
                        base.Start(ConnectorType.ArcgisPro, contractServicePairs, GetNewWcfServiceUrls());

                        //Open the map that is selected in the application and let the client know
                        ApiInstance.OnProjectOpened(null);
                    }
                    catch (Exception ex)
                    {
                        ApiInstance.MessageHandler?.ShowMessage(ex.Message + "\n\n" + ex.StackTrace);
                    }
                });
            }
            catch (Exception ex)
            {
                ApiInstance.MessageHandler?.ShowMessage(ex.Message + "\n\n" + ex.StackTrace);
            }
           
        }

        public override void Stop(bool stopApi = true)
        {            
            if(stopApi) ApiInstance.Stop();
            // Passes false because the API was already stopped above if requested.
            base.Stop(false);
        }

        /// <summary>
        /// Register the data model that should be synchronised with the client.
        /// This is to make sure that model is injected before the server and the api is running
        /// </summary>
        public override void RegisterModel(IMessageHandler messageHandler)
        {
            // The message handler must be registered before ApiPro is resolved, since its
            // constructor needs it. The instance is then registered as the single instance under
            // both ApiPro and IApi.
            UnityServiceHostFactory.UnityContainer.RegisterInstance<IMessageHandler>(messageHandler);
            var apiInstance = UnityServiceHostFactory.UnityContainer.Resolve<ApiPro>();
            UnityServiceHostFactory.UnityContainer.RegisterInstance<ApiPro>(apiInstance);
            UnityServiceHostFactory.UnityContainer.RegisterInstance<IApi>(apiInstance);           

            Logger.Info($"Datamodel registered for {GetType()} injection.");
        }

        public void Dispose()
        {
            Stop(true);
        }
    }
}
