/*
 * Hosts the ArcMap WCF endpoint, with the ArcMaps API object held in the base Unity container.
 * RegisterModel registers the message handler, then resolves ApiArcMaps and registers that object
 * both as itself and as IApi. Later ApiInstance reads, and services needing IApi, then share that
 * object. Start starts the API before opening the duplex and map service contracts.
 */
using System;
using System.Collections.Generic;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap
{
    public class WcfServerMap : WcfServer, IDisposable
    {
        /// <summary>
        /// Guards container resolution against concurrent registration in RegisterModel.
        /// </summary>
        private object _ApiInstanceLock = new object();


        public ApiArcMaps ApiInstance
        {
            get
            {
                lock (this._ApiInstanceLock)
                {
                    return base.UnityServiceHostFactory.UnityContainer.Resolve<ApiArcMaps>();
                }
            }
        }

        public Guid InstanceID
        {
            get { return this.ApiInstance.InstanceID; }
        }
        
        /// <summary>
        /// Starts single instance of the WCF server endpoint for ArcMap.
        /// </summary>
        public void Start()
        {
            // Repeated Start calls return early once the server is running.
            if (this.Started)
            {
                return;
            }

            this.ApiInstance.Start();

            Dictionary<Type, Type> types = new Dictionary<Type, Type>();
            types.Add(typeof(IDuplexService), typeof(DuplexService));
            types.Add(typeof(IMapService), typeof(MapService));

            // The duplex and map service contracts are announced as the ArcMap connector's.
            base.Start(ConnectorType.ArcMap, types, GetNewWcfServiceUrls());
        }

        /// <summary>
        /// Stops the WCF server endpoint
        /// </summary>
        public override void Stop(bool stopApi = false)
        {
            // The API is stopped here directly, and base.Stop is always given false.
            this.ApiInstance.Stop();
            base.Stop(false);
        }

        public override void RegisterModel(IMessageHandler messageHandler)
        {
            lock (this._ApiInstanceLock)
            {
                base.UnityServiceHostFactory
                        .UnityContainer
                        .RegisterInstance(messageHandler);

                // Resolved after the handler is registered, so any IMessageHandler dependency of
                // ApiArcMaps receives this handler.
                ApiArcMaps apiInstance = base.UnityServiceHostFactory.UnityContainer.Resolve<ApiArcMaps>();
                base.UnityServiceHostFactory
                    .UnityContainer
                    .RegisterInstance(apiInstance);

                base.UnityServiceHostFactory
                    .UnityContainer
                    .RegisterInstance<IApi>(apiInstance);

                this.Logger.Info($"Datamodel registered for {this.GetType().Name} injection.");
            }
        }
        public void Dispose()
        {
            // Disposing simply stops both the API and the endpoint.
            this.Stop();
        }
    }
}
