/*
 * Add-in module that owns the WCF server and its API instance, wires one message handler into
 * both, and gives buttons and view models access through the cached Current singleton. Activation
 * and event recording are stored as "true"/"false" strings under a per-user 32-bit registry key
 * and default to true. A timer periodically raises ConnectedMapsEvent with the API's connected-map
 * list and selected-map flag, which buttons and view models use to set their state. Opening a
 * project forces a server stop and restarts it only when the stored activation is true.
 */
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using log4net.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Controls;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;


namespace Ixvetia.ArcGis.Connector.Pro
{
    /// <summary>
    /// Main class of the connector add-in and is a singleton. Use the static "Current" property to find the ProConnector object for the Add-in.
    /// </summary>
    /// <remarks>
    ///  To get the current ProConnector Add-in, use ProConnector.Current.
    /// </remarks>
    internal class ProConnector : Module
    {
        #region singleton class stuff
        private static ProConnector _Current;
        private log4net.ILog Logger { get; } = new DefaultLoggerAdapter<ProConnector>();

        private WcfServerPro _arcGisWcfServer = new WcfServerPro();
        private WcfServerPro ArcGisWcfServer
        {
            get
            {
                return _arcGisWcfServer;
            }
        }
        public ApiPro ApiInstance { get { return this.ArcGisWcfServer.ApiInstance; } }

        private MessageHandler _messageHandler = new MessageHandler();
        public IMessageHandler MessageHandler
        {
            get
            {
                return _messageHandler;
            }
        }

        protected override bool CanUnload()
        {
            return true;
        }

        /// <summary>
        /// Retrieve the singleton instance to this module here
        /// </summary>
        public static ProConnector Current
        {
            get
            {
                // Finds the module through the framework by its class name on first access and
                // caches it; a null result is not cached, so the lookup repeats on the next
                // access.
                return _Current ?? (_Current = (ProConnector)FrameworkApplication.FindModule(nameof(ProConnector)));
            }
        }




        #endregion

        private System.Timers.Timer _MapsConnectedTimer = new System.Timers.Timer();

        public ProConnector()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;
                Ixvetia.Shared.Configuration.Init(Ixvetia.Shared.Configuration.ProgramType.PRO);
                // The same handler is registered with the server model and assigned to the API
                // instance, so both report through the same logging and notifications.
                this.ArcGisWcfServer.RegisterModel(this.MessageHandler);
                this.ArcGisWcfServer.ApiInstance.MessageHandler = this.MessageHandler;
                // Recording comes from the registry at load, counting as true when the value is
                // absent.
                this.ArcGisWcfServer.ApiInstance.IsRecordEvents = this.GetRecordingState();
                ProjectOpenedEvent.Subscribe(this.OnProjectOpened, false);
                AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
                if (this._MapsConnectedTimer != null)
                {
                    // A refresh interval of zero or less leaves the timer unstarted, so
                    // ConnectedMapsEvent is never raised.
                    if (Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds > 0)
                    {
                        this._MapsConnectedTimer.AutoReset = true;

                        // The first tick comes after half the configured interval; e.g. 4000 ms
                        // gives a first tick at 2000 ms, after which the Elapsed handler sets the
                        // full 4000 ms.
                        this._MapsConnectedTimer.Interval = Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds / 2;
                        this._MapsConnectedTimer.Elapsed += this._MapsConnectedTimer_Elapsed;
                        this._MapsConnectedTimer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error($"{nameof(ProConnector)}(): {Configuration.ProcessId}: {ex?.Message}");
                throw ex;
            }
        }

        public delegate void ConnectedMapsDelegate(List<Guid> maps, bool isSelectedMapConnected);
        public event ConnectedMapsDelegate ConnectedMapsEvent;

        private void _MapsConnectedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The interval is re-checked on every tick; if it has become non-positive, the tick
            // returns without raising the event while the auto-reset timer keeps firing.
            if (Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds <= 0)
                return;
            this._MapsConnectedTimer.Interval = Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds;
            // Skipped when nothing is subscribed; the buttons and view models attach their
            // handlers in their constructors.
            if (this.ConnectedMapsEvent != null)
                this.ConnectedMapsEvent(this.ArcGisWcfServer.ApiInstance.ArcGisDesktopMapsConnected, this.ArcGisWcfServer.ApiInstance.IsSelectedMapConnected);
        }

        private void OnProjectOpened(ProjectEventArgs obj)
        {
            // Stop(true) calls the server stop even when it is not marked started, so each opened
            // project begins from a stopped server and restarts only if the stored activation is
            // true.
            this.Stop(true);
            if (this.GetState())
            {
                this.Start();
            }
        }

        public void Start()
        {
            // Calling Start on a running server does nothing: the server start and the log line
            // happen only when it is not yet started.
            if (!this.ArcGisWcfServer.Started)
            {
                this.ArcGisWcfServer.Start(true);
                Logger.Info($"{Configuration.ProcessId} Weboffice Author Connector Pro activated");
            }
        }

        internal bool GetRecordingState()
        {
            // Opens the 32-bit registry view of the current user; CreateSubKey opens the key
            // writable, creating it if absent.
            RegistryKey lRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            RegistryKey pRegistryKey = lRegistryKey.CreateSubKey("Software\\JalsaTix\\WebOfficeAuthorStandalone\\GUI\\", true);
            // The stored text is lower-cased and compared to "true"; a missing value counts as
            // true and any other text as false.
            return pRegistryKey.GetValue("ArcGisProRecord", "true").ToString().ToLower().Equals("true");
        }

        internal void SetRecordingState(bool value)
        {
            RegistryKey lRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            RegistryKey pRegistryKey = lRegistryKey.CreateSubKey("Software\\JalsaTix\\WebOfficeAuthorStandalone\\GUI\\", true);
            pRegistryKey.SetValue("ArcGisProRecord", value.ToString().ToLower());
            // The flag is read back from the registry instead of taken from value, so the API uses
            // what was actually persisted.
            this.ArcGisWcfServer.ApiInstance.IsRecordEvents = this.GetRecordingState();
        }

        /// <summary>
        /// Held only in memory and true on each load; SetAutomaticSynchronization updates both this
        /// field and the API's UseAutomaticSynchronization flag.
        /// </summary>
        private bool _automaticSynchronization = true;

        /// <summary>
        /// ButtonSynchronizeTOC reads this on each timer tick and stays disabled while it is true.
        /// </summary>
        internal bool GetAutomaticSynchronization()
        {
            return this._automaticSynchronization;
        }

        internal void SetAutomaticSynchronization(bool value)
        {
            this._automaticSynchronization = value;
            ApiInstance.UseAutomaticSynchronization = value;

        }

        internal bool GetState()
        {
            RegistryKey lRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            RegistryKey pRegistryKey = lRegistryKey.CreateSubKey("Software\\JalsaTix\\WebOfficeAuthorStandalone\\GUI\\", true);
            return pRegistryKey.GetValue("ArcGisProConnectorActivated", "true").ToString().ToLower().Equals("true");
        }

        internal void SetState(bool value)
        {
            this.Logger.Info($"{nameof(ProConnector)}.{nameof(SetState)}({value.ToString()}) started!");
            // The server is started or stopped before the registry is written, so an exception
            // from Start or Stop leaves the stored state unchanged.
            if (value == true)
            {
                this.Start();
            }
            else
            {
                this.Stop();
            }
            RegistryKey lRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            RegistryKey pRegistryKey = lRegistryKey.CreateSubKey("Software\\JalsaTix\\WebOfficeAuthorStandalone\\GUI\\", true);
            pRegistryKey.SetValue("ArcGisProConnectorActivated", value.ToString().ToLower());
            this.Logger.Info($"Set registry key {pRegistryKey.Name} to {value.ToString().ToLower()}");

            this.Logger.Info($"{nameof(ProConnector)}.{nameof(SetState)}({value.ToString()}) ended!");
        }

        protected override void Uninitialize()
        {
            // Kill WCF server on unload
            this.Stop();
            // Stops the server only if it is marked started, then halts the polling timer before
            // the base module unloads.
            this._MapsConnectedTimer.Stop();
            base.Uninitialize();
        }

        public void Stop(bool stopAlways = false)
        {

            if (this.ArcGisWcfServer.Started || stopAlways)
            {
                this.ArcGisWcfServer.Stop(true);
                Logger.Info(string.Format($"{Configuration.ProcessId} Weboffice Author Connector Pro deactivated"));
            }
        }

        private void CurrentDomain_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Runs for every exception thrown in the app domain, including ones caught later, but only
        /// an ApiException, thrown directly or as the inner exception, is shown through the message
        /// handler, with repeat true.
        /// </summary>
        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            string stackTrace = "NOT_AVAILABLE";
            try
            {
                // Joins the current call stack with the inner exception's stack when there is one,
                // otherwise the exception's own; any failure here leaves NOT_AVAILABLE.
                stackTrace = System.Environment.StackTrace
                    + "\n-\n"
                    + (e?.Exception?.InnerException != null ? e?.Exception?.InnerException?.StackTrace : e?.Exception?.StackTrace);
            }
            catch (Exception)
            { }
            // The text prefers the inner exception's type and message over the outer exception's.
            string message = e.Exception.InnerException == null ? $"{e.Exception.GetType()}: {e.Exception.Message}" : $"{e.Exception.InnerException.GetType()}: {e.Exception.InnerException.Message}";
            if (e.Exception is Ixvetia.Shared.Exceptions.ApiException || e.Exception.InnerException is Ixvetia.Shared.Exceptions.ApiException)
            {
                this.MessageHandler.ShowMessage(string.Format("{0}\n\n{1}", message, stackTrace), Ixvetia.ArcGisApi.Model.MessageHandler.MessageType.Error, true);
            }
        }

    }
}
