/*
 * Hosts a WCF server inside ArcMap as an extension and forwards the map document's lifecycle (new,
 * open, before close, close, save) to the server's API instance, while keeping handlers attached
 * to the current focus map's active view events. Toolbar commands derived from CommandBase
 * register themselves with the single extension instance when ArcMap creates them. A timer started
 * at the end of Startup then calls UpdateState on each of them, so commands that need a connected
 * map are enabled or disabled. The server is started when the extension state becomes enabled, and
 * stopped on disable or Shutdown. User messages go through MessageHandler, which logs them and
 * shows tray balloon tips or Yes/No dialogs owned by the ArcMap window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGis.Connector.ArcMap.Properties;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api;
using System.Diagnostics;
using ESRI.ArcGIS.ArcMapUI;
using log4net;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.ArcGisApi.WcfService.ArcMap;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared;
using System.Timers;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;

namespace Ixvetia.ArcGis.Connector.ArcMap
{
	/// <summary>
	/// Summary description for ArcMapExtension.
	/// </summary>
	[Guid("aa9fe682-bca7-424f-b14c-17b319cfa521")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Ixvetia.ArcGis.Connector.ArcMap.ArcMapExtension")]
	public partial class ArcMapExtension : IExtension, ESRI.ArcGIS.esriSystem.IExtensionConfig, ESRI.ArcGIS.esriSystem.IPersistVariant
    {
        /// <summary>
        /// Set to true only as the last step of a successful Startup and never reset here.
        /// CommandBase.UpdateState reads it, so no command changes its enabled state before startup
        /// has finished.
        /// </summary>
        public static bool _StartupDone;
        private ILog Logger { get; } = new DefaultLoggerAdapter<ArcMapExtension>();
        /// <summary>
        /// Filled by RegisterCommand and walked by UpdateCommands. Both lock this list, so a
        /// command created while the timer is iterating cannot change the collection during the
        /// loop.
        /// </summary>
        private List<CommandBase> _registeredCommands = new List<CommandBase>();
        /// <summary>
        /// The one handler handed to the WCF server in Startup. Messages from the API and from this
        /// extension therefore share one tray icon and one list of messages already shown.
        /// </summary>
        private IMessageHandler _MessageHandler = new MessageHandler();
        /// <summary>
        /// Created in Startup. Its interval comes from a delegate rather than a fixed number, and
        /// Shutdown stops it.
        /// </summary>
        private WinFormsTimerWrapper _commandUpdateTimer;

        private esriExtensionState _State;
		private IApplication _application;
		private IDocumentEvents_Event _docEvents;
        /// <summary>
        /// The map whose active view events are currently attached. Every place that replaces it
        /// first detaches from the old map and then attaches to the new one, so handlers never pile
        /// up on the same map.
        /// </summary>
        private IMap _focusMap;
        /// <summary>
        /// Kept in a field so that RemoveActiveViewEvents can detach the same delegate instance. A
        /// newly created delegate would not match the attached one, and -= would remove nothing.
        /// </summary>
        private IActiveViewEvents_FocusMapChangedEventHandler _activeViewEventsFocusMapChanged;

        // connector to the maps window
        public WcfServerMap ArcGisWcfServer { get; private set; }

        /// <summary>
        /// Set as the last step of the constructor, so it only refers to an extension whose
        /// constructor succeeded. Commands and MessageHandler reach the server through it.
        /// </summary>
        public static ArcMapExtension Instance { get; private set; }

        /// <summary>
        /// The TOC handlers are stored for the same reason as the focus map handler: removal needs
        /// the exact delegate instances that were added.
        /// </summary>
        private IActiveViewEvents_ItemAddedEventHandler TocItemAdded { get; set; }
        private IActiveViewEvents_ItemDeletedEventHandler TocItemDeleted { get; set; }
        private IActiveViewEvents_ItemReorderedEventHandler TocItemReordered { get; set; }
        private IActiveViewEvents_ContentsChangedEventHandler TocContentsChanged { get; set; }

        public string Description
		{
			get
			{
				return $"{Configuration.WOAMapsVersionTextLongVersion}\r\n© JalsaTix GmbH {DateTime.UtcNow.Year}";
			}
		}
		public string ProductName
		{
			get
			{
				// Removes the " (focused Release)" suffix when it is present; the result is used
				// as the prefix of most log lines.
				return Configuration.WOAMapsVersionTextLongVersion.Replace(" (focused Release)", "");
			}
		}

		/// <summary>
		/// ArcMap sets this when the user turns the extension on or off. Enabling attaches document
		/// events and starts the server; disabling stops the server in the background.
		/// </summary>
		public ESRI.ArcGIS.esriSystem.esriExtensionState State
		{
			get
			{
				return _State;
			}
			set
			{
                Logger.Info($"{ProductName} Connector: Set state to {value}");

                // A repeated set to the current state is ignored. The exception is while _State is
                // still 0 (no state yet): then even a set to 0 goes through and ends up in the
                // disabled branch.
                if (_State != 0 && value == _State)
                    return;

				switch (value)
				{
					case esriExtensionState.esriESEnabled:
						// An unavailable extension cannot be enabled; the COMException reports the
						// refusal back to ArcMap.
						if (_State == esriExtensionState.esriESUnavailable)
							throw new COMException("Cannot enable extension");

						_State = esriExtensionState.esriESEnabled;

                        // Document events are attached again before the server starts, so
                        // lifecycle events reach the API after a re-enable. This uses
                        // _application, which Startup assigns.
                        SetupDocumentEvents(_application.Document);
                        this.ExtensionLoaded();
						break;
					// A state value of 0 is handled exactly like an explicit disable.
					case 0:
					case esriExtensionState.esriESDisabled:
						_State = esriExtensionState.esriESDisabled;
                        this.ExtensionUnLoaded();
						break;
				}
			}
		}

        /// <summary>
        /// Runs once per extension object that ArcMap creates. It only builds the WCF server;
        /// ExtensionLoaded starts it. The order is logging, the first-chance hook, configuration
        /// for the ArcMap program type, the server, and finally Instance.
        /// </summary>
        public ArcMapExtension()
        {
            try
            {
                Logger.Debug($"ArcMapExtension(): {ProductName} {Configuration.ProcessId} Constructor called");
                // The handler sees every exception thrown in the AppDomain, including ones that
                // are caught later, and filters them itself.
                AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;
                Configuration.Init(Configuration.ProgramType.MapsArcMap);

                ArcGisWcfServer = new WcfServerMap();

                // singelton implementation
                Instance = this;
            }
            catch (Exception e)
            {
                Logger.Error($"ArcMapExtension(): {ProductName} {Configuration.ProcessId}: {e?.Message}");
                // Rethrown after logging so that ArcMap sees the construction failure. Instance
                // remains unset in that case.
                throw e;
            }
        }

        public string Name
        {
            // The fixed name under which ArcMap identifies this extension.
            get { return "MelreRenAuthorStandaloneExtension"; }
        }

        public void Shutdown()
        {
            Logger.Debug("Shutting down");

            // Stops the command update timer first, passing 3000 to the wrapper, so no UpdateState
            // call runs while the events and the server are torn down.
            _commandUpdateTimer.Stop(3000);
            
            RemoveActiveViewEvents(_focusMap);

            //stop wcf Server
            ArcGisWcfServer.Stop(false);

            Logger.Debug("Shutdown done");
        }

        public void Startup(ref object initializationData)
        {
            // ArcMap passes the application object here. Anything that is not an IApplication
            // makes Startup return at once: no timer is created and _StartupDone stays false.
            _application = initializationData as IApplication;

            if (_application == null)
                return;

            try
            {
                Logger.Debug($"{ProductName} Startup(): Started");

                // The message handler is registered as the server's model before the API instance
                // receives the application and the same handler.
                ArcGisWcfServer.RegisterModel(_MessageHandler);

                _application = initializationData as IApplication;
                if (_application == null)
                    Logger.Error($"{ProductName} Startup(): Warning, set application to null");

                ArcGisWcfServer.ApiInstance.Application = _application;
                ArcGisWcfServer.ApiInstance.MessageHandler = _MessageHandler;

                // getting the main data document
                SetupDocumentEvents(_application.Document);

                Logger.Debug($"Start UpdateCommands timer for all {Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds / 2} milliseconds.");
                // The interval is half the refresh period, computed as (int)TotalMilliseconds / 2
                // with integer division. Example: a refresh of 1001.7 ms is cast to 1001, then
                // halved to 500.
                _commandUpdateTimer = new WinFormsTimerWrapper(() => (int)Configuration.RefreshWCFClientConnectedMapMs.TotalMilliseconds / 2, UpdateCommands);
                _commandUpdateTimer.Start();

                Logger.Debug($"{ProductName} Startup(): Done");
                // Only reached if every earlier step succeeded; from now on
                // CommandBase.UpdateState starts changing command states.
                _StartupDone = true;
            }
            catch (Exception e)
            {
                this.Logger.Error($"{ProductName} Connector: Startup failed: {e?.Message}");
                throw e;
            }
        }

        #region ArcGis events and internal handling 

        /// <summary>
        /// Passes the API's OnBeforeCloseDocument answer back unchanged as this method's return
        /// value.
        /// </summary>
        private bool OnBeforeCloseDocument()
        {
            Logger.Debug("OnBeforeCloseDocument()");
            // informationmodell informieren - maps kann closed werden ?
            return ArcGisWcfServer.ApiInstance.OnBeforeCloseDocument();
        }

        private void OnCloseDocument()
        {
            Logger.Debug("OnCloseDocument()");

            // Map handlers are detached before the API hears about the close. _focusMap is not
            // cleared, so a later removal on the same map is tried again inside
            // RemoveActiveViewEvents' try block.
            RemoveActiveViewEvents(_focusMap);

            ArcGisWcfServer.ApiInstance.OnClosedDocument();
        }

        private void OnNewDocument()
        {
            Logger.Debug("OnNewDocument()");
            RemoveActiveViewEvents(_focusMap);

            // A new document brings a new focus map, so the subscriptions move from the previous
            // map to this one.
            _focusMap = ((IMxDocument)_application.Document).FocusMap;
            SetupActiveViewEvents(_focusMap);

            // Captures the SynchronizationContext of the thread raising the document event, so
            // work queued through StaTaskFactory runs on that thread.
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException
            // when the thread has no current context.
            ArcGisWcfServer.ApiInstance.StaTaskFactory = new TaskFactory(TaskScheduler.FromCurrentSynchronizationContext());
            ArcGisWcfServer.ApiInstance.OnNewDocument();
        }

        private void OnOpenDocument()
        {
            Logger.Debug("OnOpenDocument()");

            RemoveActiveViewEvents(_focusMap);

            // Same swap as for a new document: detach from the old focus map and attach to the
            // opened document's focus map.
            _focusMap = ((IMxDocument)_application.Document).FocusMap;
            SetupActiveViewEvents(_focusMap);

            // The task factory is rebuilt before the API is told about the opened document, so the
            // API's handling of the open can already use it.
            ArcGisWcfServer.ApiInstance.StaTaskFactory = new TaskFactory(TaskScheduler.FromCurrentSynchronizationContext());
            ArcGisWcfServer.ApiInstance.OnOpenDocument();
        }

        /// <summary>
        /// A null map does nothing. Each removal goes through the map's IActiveViewEvents_Event
        /// interface, and any exception from it is ignored so that the callers' cleanup steps still
        /// run.
        /// </summary>
        private void RemoveActiveViewEvents(IMap map)
        {
            if (map == null)
                return;
            
            Logger.Debug("Removing Active View (IMap) events");
            try
            {
                (map as IActiveViewEvents_Event).FocusMapChanged -= _activeViewEventsFocusMapChanged;

                (map as IActiveViewEvents_Event).ItemAdded -= TocItemAdded;
                (map as IActiveViewEvents_Event).ItemDeleted -= TocItemDeleted;
                (map as IActiveViewEvents_Event).ItemReordered -= TocItemReordered;
                (map as IActiveViewEvents_Event).ContentsChanged -= TocContentsChanged;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fires when the user switches data frames. The handlers move to the new focus map, but
        /// the API is not notified here.
        /// </summary>
        private void OnActiveViewEventsFocusMapChanged()
        {
            RemoveActiveViewEvents(_focusMap);

            _focusMap = ((IMxDocument)_application.Document).FocusMap;
            SetupActiveViewEvents(_focusMap);
        }

        private void ExtensionUnLoaded()
        {
            Logger.Info($"{ProductName} {Configuration.ProcessId} Connector unloading started.");
            // Stopping the server and detaching map events run on a thread-pool task, so the State
            // setter returns before they finish. The "deactivated" log line marks the end of that
            // task.
            Task.Run(() =>
            {
                // stop listening to caller
                ArcGisWcfServer.Stop(false);
                RemoveActiveViewEvents(_focusMap);

                Logger.Info($"{ProductName} {Configuration.ProcessId} Connector deactivated");
            });
        }

        private void ExtensionLoaded()
        {
            // The nested interpolated strings produce the same text as a single string would.
            this.Logger.Info($"{ $"{ProductName} {Configuration.ProcessId} Connector: ExtensionLoaded()" }");
            this.Logger.Info($"{ $"{ProductName} {Configuration.ProcessId} Connector activated" }");
            try
            {
                // start listening for signals from the Caller
                ArcGisWcfServer.Start();
            }
            catch (Exception e)
            {
                this._MessageHandler.ShowMessage($"Error while loading {Description}:\n\n{e.Message}", MessageType.Error);
                ExtensionUnLoaded();
                throw;
            }
        }

        /// <summary>
        /// Receives every first-chance exception. It always builds a message but shows it only when
        /// the exception or its inner exception is an ApiException; all other exceptions pass
        /// through silently.
        /// </summary>
        private void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            string stacktrace = "NOT_AVAILABLE";
            try
            {
                // Joins the current stack with the inner exception's stack trace when there is an
                // inner exception, otherwise with the outer one's. If building it fails, the text
                // stays "NOT_AVAILABLE".
                stacktrace = Environment.StackTrace + "\n-\n" + (e?.Exception?.InnerException != null ? e.Exception.InnerException.StackTrace : e?.Exception?.StackTrace);
            }
            catch (Exception)
            {
                //hide as this is a chance for a stack overflow error otherwise.
            }

            // Example: outer message "A" with inner message "B" gives "A\nInner:\nB"; with no
            // inner exception it is just "A".
            var message = e.Exception.InnerException == null ? $"{e.Exception.Message}" : $"{e.Exception.Message + "\nInner:\n" + e.Exception.InnerException.Message}";

            if (e.Exception is ApiException || e.Exception.InnerException is ApiException)
                this._MessageHandler.ShowMessage($"{message}\n\n{stacktrace}", MessageType.Error);
        }

        #endregion

        #region Register and unregister commands and handle update cycle
        public void RegisterCommand(CommandBase command)
        {
            lock (_registeredCommands)
            {
                // Logs the command's Name, or the type name when Name is null or empty.
                Logger.Debug($"Registering Command {(string.IsNullOrEmpty(command.Name) ? command.GetType().Name : command.Name)}");
                _registeredCommands.Add(command);
            }
        }

        /// <summary>
        /// Timer callback. Each registered command recomputes its enabled state while the lock is
        /// held, so registration waits until the loop ends.
        /// </summary>
        private void UpdateCommands()
        {
            lock (_registeredCommands)
            {
                Logger.Trace("Call UpdateState for all commands.");
                foreach (var c in _registeredCommands)
                {
                    c.UpdateState();
                }
            }
        }
        #endregion

        #region Component Category Registration

        /// <summary>
        /// Run by COM registration of the assembly. It records this class's CLSID in ArcMap's
        /// extension category so that ArcMap loads it.
        /// </summary>
        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The tripled braces put literal braces around the GUID, which is formatted with the
            // default "D" format, giving a key of the form HKEY_CLASSES_ROOT\CLSID\{8-4-4-4-12 hex
            // digits}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxExtension.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxExtension.Unregister(regKey);
        }

        #endregion
        #endregion

        #region IPersistVariant Implementation

        /// <summary>
        /// Builds a new UID on each call from this type's GUID in "B" format, which includes the
        /// braces.
        /// </summary>
        public UID ID
        {
            get
            {
                UID extensionUID = new UIDClass();
                extensionUID.Value = GetType().GUID.ToString("B");
                return extensionUID;
            }
        }

        /// <summary>
        /// Load does not apply to the extension 
        /// </summary>        
        public void Load(IVariantStream Stream)
        {
            // No data is read from the stream; it is only released.
            Marshal.ReleaseComObject(Stream);
        }

        /// <summary>
        /// Save does not apply to the extension 
        /// </summary>    
        public void Save(IVariantStream Stream)
        {
            // The stream is released without anything being written. The save is then passed to
            // the API, which is how document saves reach it.
            Marshal.ReleaseComObject(Stream);

            // call on save action of presentation
            this.ArcGisWcfServer.ApiInstance.OnDocumentSaved();
        }

        #endregion
    }

    /// <summary>
    /// Base class for toolbar commands. It sets caption, tooltip, message and bitmap in its
    /// constructor, registers with the extension in OnCreate, and drives the Enabled value that
    /// ArcMap reads through UpdateState.
    /// </summary>
    public abstract class CommandBase : BaseCommand
    {
        protected IApplication Application { get; private set; }

        public abstract void ExecuteCommand();

        public override void OnCreate(object hook)
        {
            // With a null hook the command gets no Application and is never registered for state
            // updates.
            if (hook == null)
                return;
            
            Application = hook as IApplication;

            //Disable if it is not ArcMap
            m_enabled = hook is IMxApplication;
            // Registration only happens when an extension instance already exists. Otherwise the
            // timer never updates this command and its Enabled stays true.
            ArcMapExtension.Instance?.RegisterCommand(this);
        }

        public override void OnClick()
        {
            ExecuteCommand();
        }

        /// <summary>
        /// Starts as true. Only UpdateState changes it, and only for commands built with
        /// isEnabledOnlyWhenConnected.
        /// </summary>
        private bool _Enabled = true;
        public override bool Enabled => _Enabled;

        private System.Timers.Timer MapsConnectedTimer { get; } = new System.Timers.Timer();
        private System.Timers.Timer DelayTimer { get; } = new System.Timers.Timer();
        private bool IsEnabledOnlyWhenConnected { get; set; }

        public CommandBase(string message, string messageShort, bool isEnabledOnlyWhenConnected)
        {
            IsEnabledOnlyWhenConnected = isEnabledOnlyWhenConnected;
            
            // Caption and tooltip share the short text; the long text becomes the status message.
            m_caption = messageShort; // localizable text
            m_toolTip = messageShort;
            m_message = message;

            try
            {
                // The bitmap is an embedded resource whose name is derived from the concrete type.
                // For CommandAbout it is "ImageCommandAbout.bmp", looked up in that type's
                // namespace. If it cannot be loaded, the error is traced and the command has no
                // bitmap.
                string bitMapName = $"Image{GetType().Name}.bmp";
                m_bitmap = new Bitmap(GetType(), bitMapName);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "Invalid Bitmap");
            }
        }

        /// <summary>
        /// Does nothing until startup is done or when the command is not connection-bound.
        /// Otherwise Enabled becomes true only when the API reports IsSelectedMapConnected as
        /// exactly true; a null anywhere in the chain disables the command. Exceptions leave the
        /// previous state in place.
        /// </summary>
        public void UpdateState()
        {
            try
            {
                if (ArcMapExtension._StartupDone)
                {
                    if (this.IsEnabledOnlyWhenConnected && ArcMapExtension.Instance != null)
                    {
                        _Enabled = ArcMapExtension.Instance.ArcGisWcfServer?.ApiInstance?.IsSelectedMapConnected == true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    [Guid("15b0327b-3fd8-4e21-ae75-feee3c2e221e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandAbout")]
    public class CommandAbout : CommandBase
    {
        /// <summary>
        /// Uses its own new MessageHandler, so the version text appears from a separate tray icon
        /// rather than the extension's shared one.
        /// </summary>
        public override void ExecuteCommand()
        {
            new MessageHandler().ShowMessage(Configuration.IXVETIAVersionTextLongVersion, MessageType.Ok);
        }

        /// <summary>
        /// German texts are used when the UI culture's two-letter code is "de", English texts
        /// otherwise. The last argument false means the About command is never disabled because of
        /// the connection.
        /// </summary>
        public CommandAbout() : base(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ?
                                    $"Zeigt die Version von {Configuration.IXVETIAText} an." : 
                                    $"Shows the version of {Configuration.IXVETIAText}.",
                                     CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? "Über" : "About", false)
        {
        }

        #region Component Category Registration

        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion
    }

    [Guid("314a8fe3-c25d-472b-87d7-da20d05a82e1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandBookmarks")]
    public class CommandBookmarks : CommandBase
    {
        public override void ExecuteCommand()
        {
            // Only queues a SyncBookmarks event action on the API. The command is built as
            // connection-bound, so UpdateState disables it while no map is connected.
            ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance.AddConnectorEventAction(EventType.SyncBookmarks);
        }

        public CommandBookmarks() : base(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ?
                                         $"Übernimmt Geo-Bookmarks nach {Configuration.IXVETIAText}." : 
                                         $"Transfer Geo-bookmarks to {Configuration.IXVETIAText}.",
                                         CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? 
                                         "Geo-Bookmarks übernehmen" : "Transfer Geo-bookmarks", isEnabledOnlyWhenConnected: true)
        {
        }


        #region Component Category Registration

        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion
    }

    [Guid("e1035293-93e2-4610-b12f-35e8af77120a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandSortLayerIds")]
    public class CommandSortLayerIds : CommandBase
    {
        /// <summary>
        /// Makes ExecuteCommand return at once while a previous run has not finished.
        /// </summary>
        private bool IsRunning { get; set; }
        private ILog Logger { get; } = new DefaultLoggerAdapter<CommandSortLayerIds>();

        public override void ExecuteCommand()
        {
            if (IsRunning)
                return;
            try
            {
                IsRunning = true;
                Logger.Info("Sort Layer IDs by button started");
                // Sorts the service layer IDs of the API's current document, passing both document
                // objects and the document title.
                new ServiceSortedLayerIdsEnforcer().SortServiceLayerIds(ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance.Document, ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance.MXDocument, ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance.Document.Title);
                Logger.Info("Sort Layer IDs by button ended. Checking layer ids:");
                // Tells the API that the TOC or content changed, so it checks the layer IDs again
                // after the sort.
                ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance.TocOrMapsOrContentChanged(true);
                new MessageHandler().ShowMessage(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? 
                    $"Die Layer-IDs wurden sortiert." : $"The layer IDs have been sorted.", MessageType.Ok);
            }
            catch (Exception e)
            {
                // Failures are only logged, and no message is shown. IsRunning is reset below the
                // catch, so the flag is cleared after both success and failure.
                Logger.Error("CommandSortLayerIds(): " + e?.Message + "\n" + e?.StackTrace);
            }
            IsRunning = false;
        }
        /// <summary>
        /// Always enabled, which overrides the base class state.
        /// </summary>
        public override bool Enabled => true;

        public CommandSortLayerIds() : base(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Layer-IDs sortieren." : $"Sort layer IDs.",
                                                                                                                                                        CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? "Layer-IDs sortieren" : "Sort layer IDs", false)
        {
        }


        #region Component Category Registration

        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion
    }


    [Guid("e1035893-96e2-4640-a12e-35e8af77120a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandAlwaysSortLayerIds")]
    public class CommandAlwaysSortLayerIds : CommandBase
    {
        public override void ExecuteCommand()
        {
            // Toggles the stored user setting: when the checkmark shows true, the setting becomes
            // false, and the reverse. The change is saved right away.
            Ixvetia.Shared.Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds = !this.Checked;
            Ixvetia.Shared.Configuration.SaveApplicationUserConfiguration();
        }

        /// <summary>
        /// Always true, so the connection-bound flag passed to the base constructor has no visible
        /// effect on this command. The checkmark reads the saved setting.
        /// </summary>
        public override bool Enabled => true;
        public override bool Checked => Ixvetia.Shared.Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds;

        public CommandAlwaysSortLayerIds()
            : base(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Layer-IDs immer automatisch sortieren." : $"Sort layer IDs always automatically.",
                                                                                    CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? "Layer-IDs immer automatisch sortieren" : "Sort layer IDs always automatically", true)
        {
        }

        #region Component Category Registration

        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            var regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Reports messages to the user. Each message is logged at a level matching its type and shown
    /// as a tray balloon; questions are modal message boxes owned by the ArcMap window when its
    /// handle is known.
    /// </summary>
    public class MessageHandler : IMessageHandler
    {
        private NotifyIcon TrayIcon { get; }
        private ILog Logger { get; } = new DefaultLoggerAdapter<ArcMapExtension>();
        /// <summary>
        /// Holds the messages shown with repeat set to false, so each of them appears only once per
        /// handler instance.
        /// </summary>
        private List<string> AlreadyLoggedMessages { get; } = new List<string>();

        public MessageHandler()
        {
            try
            {
                // The tray icon is created hidden; it only becomes visible when ShowMessage is
                // called, and clicking or double-clicking it hides it again.
                TrayIcon = new System.Windows.Forms.NotifyIcon()
                {
                    Text = Configuration.WOAMapsVersionText,
                    Icon = System.Drawing.SystemIcons.Error,
                };
                TrayIcon.DoubleClick += CloseMenuItem_Click;

                TrayIcon.Click += CloseMenuItem_Click;
                TrayIcon.Visible = false;

            }
            catch (Exception e)
            {
                // If the tray icon cannot be created, the error is shown in a message box and
                // TrayIcon stays null.
                System.Windows.Forms.MessageBox.Show($"Error initialising toast notifications:\n" + e.Message + "\n\n" + e.StackTrace, "MelreRen author standalone - Error",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            TrayIcon.Visible = false;
        }

        /// <summary>
        /// Example: two calls with the same text and repeat=false show it only the first time.
        /// Calls with repeat=true are not recorded, so a later repeat=false call still shows that
        /// text once.
        /// </summary>
        public void ShowMessage(string message, MessageType type, bool repeat = true)
        {
            if (!repeat && AlreadyLoggedMessages.Contains(message))
                return;
            else if (!repeat)
                AlreadyLoggedMessages.Add(message);

            LogMessage(message, type);

            // Each call replaces the icon given in the constructor with the resource icon before
            // the balloon is shown.
            var icon = Ixvetia.ArcGis.Connector.ArcMap.Properties.Resource.MelreRen;
            TrayIcon.Icon = icon;
            TrayIcon.BalloonTipText = $"{message} - {type}";
            TrayIcon.BalloonTipTitle = Configuration.WOAMapsVersionText;
            TrayIcon.Visible = true;

            // Asks for a balloon timeout of 10000 milliseconds.
            TrayIcon.ShowBalloonTip(10000);
        }

        /// <summary>
        /// Error and Warning map to their log levels; every other message type is logged as Info.
        /// </summary>
        private void LogMessage(string message, MessageType type)
        {
            if (type == MessageType.Error)
                Logger.Error(message);
            else if (type == MessageType.Warning)
                Logger.Warn(message);
            else
                Logger.Info(message);
        }

        public bool ShowYesNoQuestion(string message)
        {
            // Returns true only for Yes; closing the dialog any other way counts as No.
            return System.Windows.Forms.MessageBox.Show(Win32HwndWrapper.GetArcMapWin32HwndWrapper(), message, Configuration.WOAMapsVersionText,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// Three outcomes: null for Cancel, true for Yes, false for No.
        /// </summary>
        public bool? ShowYesNoCancelQuestion(string message)
        {
            var messageBoxResult = System.Windows.Forms.MessageBox.Show(Win32HwndWrapper.GetArcMapWin32HwndWrapper(), message, Configuration.WOAMapsVersionText,
                   MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (messageBoxResult == DialogResult.Cancel)
                return null;

            return messageBoxResult == DialogResult.Yes;
        }

        /// <summary>
        /// Wraps a raw window handle so that it can serve as the owner window of a message box.
        /// </summary>
        public class Win32HwndWrapper : System.Windows.Forms.IWin32Window
        {
            public IntPtr Handle { get; set; }

            public Win32HwndWrapper(IntPtr handle)
            {
                this.Handle = handle;
            }

            public static Win32HwndWrapper GetArcMapWin32HwndWrapper()
            {
                // Reads ArcMap's main window handle through the extension. If any step in the
                // chain is null, no wrapper is returned.
                int? result = ArcMapExtension.Instance?.ArcGisWcfServer?.ApiInstance?.Application?.hWnd;
                if (result == null)
                    return null;

                return new Win32HwndWrapper((IntPtr)result.Value);
            }
        }
    }
}
