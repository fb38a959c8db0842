/*
 * Hosts the HTTP WCF services on top of WcfServer and a Unity container. RegisterModel must run
 * first: it registers the message handler, one ApiHttpService under both IApiHttpService and IApi,
 * and the IServiceFactory, IAgolServiceFactory and IPrintingFactory instances. Start then resolves
 * that API instance, starts it, and opens the base hosts with three contract-to-implementation
 * mappings. Stop and Dispose stop the API first, then the base server.
 */
using log4net;
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Factory;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Factory;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    public class WcfServerHttpService : WcfServer, IDisposable
    {
        #region Proprieties

        public IApiHttpService ApiInstance
        {
            get
            {
                // This resolves on every access. Because RegisterModel registers a single
                // instance, each access returns that same object; before RegisterModel, Unity
                // cannot build the interface and the resolve fails.
                return UnityServiceHostFactory.UnityContainer.Resolve<IApiHttpService>();
            }
        }

        public Guid InstanceID
        {
            get { return ApiInstance.InstanceID; }
        }

        private ILog Logger { get; } = new Shared.LoggerAdapter.DefaultLoggerAdapter<WcfServerHttpService>();

        private bool IsHasBeenStarted { get; set; }
        #endregion

        #region public methods
        public void Start()
        {
            // A running server is stopped first, which also stops the API, so a second Start stops
            // both and then starts them again.
            if (this.Started)
            {
                this.Stop();
            }

            ApiInstance.Start();

            Dictionary<Type, Type> mappings = new Dictionary<Type, Type>();
            mappings.Add(typeof(IDuplexService), typeof(DuplexService));
            mappings.Add(typeof(IMapService), typeof(MapService));
            mappings.Add(typeof(Ixvetia.ArcGisApi.WcfService.HttpService.Services.IServiceManagerService), typeof(ServiceManagerService));

            base.Start(Shared.Enums.ConnectorType.HTTP, mappings, WcfServer.GetNewWcfServiceUrls());
        }

        public override void Stop(bool stopApi = false)
        {
            ApiInstance.Stop();
            base.Stop(false);
        }

        public override void RegisterModel(IMessageHandler messageHandler)
        {
            // Registration runs only once: later calls return here, and any new message handler
            // they pass is ignored. The flag is set only at the end, so a call that throws part
            // way can be repeated.
            if (IsHasBeenStarted)
            {
                return;
            }

            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IMessageHandler>(messageHandler);

            // Resolved after the message handler is registered, so the container has the handler
            // when it builds ApiHttpService. The same object is then registered for both
            // IApiHttpService and IApi.
            ApiHttpService apiService = this.UnityServiceHostFactory.UnityContainer.Resolve<ApiHttpService>();
            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IApiHttpService>(apiService);
            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IServiceFactory>(new ServiceFactory());
            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IAgolServiceFactory>(new AgolServiceFactory());
            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IPrintingFactory>(new PrintingFactory());
            this.UnityServiceHostFactory.UnityContainer.RegisterInstance<IApi>(apiService);
            Logger.Info(string.Format("Datamodel registered for {0} injection.", GetType().Name));

            Logger.Info(string.Format("WcfServerHttpService {0} started.", this.InstanceID));
            this.IsHasBeenStarted = true;
        }

        public void Dispose()
        {
            this.Stop();
        }
        #endregion
    }
}
