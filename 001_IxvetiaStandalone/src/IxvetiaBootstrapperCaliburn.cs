/*
 * Starts a Caliburn.Micro WPF application on a Unity container. The constructor picks a container
 * factory by test mode and calls Caliburn's Initialize, which runs Configure to build the
 * application container and set Caliburn's conventions. OnStartup shows a loading window, starts
 * the WCF connection manager, opens the first shell in its own child container and preloads
 * context-menu data. GetInstance, GetAllInstances and BuildUp all delegate to the application
 * container, so Configure must have run before any of them. ExitApplication stops WCF, runs the
 * exit callback if one is set and ends the process.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Unity;
using Ixvetia.Shared.LoggerAdapter;
using Unity.Resolution;
using System.Windows.Controls;
using WindowHelper = Ixvetia.Shared.Helper.WindowHelper;
using Ixvetia.Standalone.Shell;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Standalone.DI;
using Ixvetia.Shared.NotificationService;
using DispatcherHelper = Ixvetia.Standalone.Shared.Caliburn.DispatcherHelper;
using Ixvetia.Globalisation.Helper;
using System.Diagnostics;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Window;

namespace Ixvetia.Standalone
{
    public class IxvetiaBootstrapperCaliburn : BootstrapperBase, IEnableLogger
    {
        /// <summary>
        /// Set in Init from the test-mode flag; creates both the application container and every
        /// per-window child container.
        /// </summary>
        private IContainerFactory _containerFactory;
        /// <summary>
        /// Assigned in Configure, so it stays null until Caliburn's Initialize has called it.
        /// </summary>
        private IUnityContainer _unityContainer;

        public delegate void OnExitDelegate();

        /// <summary>
        /// Invoked by ExitApplication just before the process ends, and only when not null.
        /// </summary>
        private OnExitDelegate _onExitCallback;

        /// <summary>
        /// Default used by the running application: Caliburn attaches to the WPF Application and
        /// test mode is off.
        /// </summary>
        public IxvetiaBootstrapperCaliburn()
            : this(true, false)
        {
        }

        /// <summary>
        /// useApplication goes to Caliburn's base class; testMode selects the test container
        /// factory and changes how Init reacts to a failure.
        /// </summary>
        public IxvetiaBootstrapperCaliburn(bool useApplication, bool testMode)
            : base(useApplication)
        {
            Init(testMode);
        }

        public bool IsTestMode
        {
            get { return Configuration.IsTestMode; }
        }

        public IUnityContainer UnityContainer
        {
            get { return _unityContainer; }
        }

        private void Init(bool testMode)
        {
            // Stored first because the error path, IsTestMode and OnStartup all read this flag.
            Configuration.IsTestMode = testMode;
            try
            {
                if (!testMode)
                {
                    //Kill application if another instance is already running
                    SingleApplicationInstanceHelper.KillApplicationWhenInstanceIsAlreadyRunning();
                }

                if (testMode)
                {
                    _containerFactory = new TestContainerFactory();
                    // Only test mode initializes configuration here; in normal mode OnStartup does
                    // it instead.
                    Configuration.Init(Configuration.ProgramType.IxvetiaStandalone);
                }
                else
                {
                    _containerFactory = new ContainerFactory();
                }

                // Caliburn's Initialize calls Configure, which uses _containerFactory, so the
                // factory must be assigned before this call.
                Initialize();
            }
            catch (Exception ex)
            {
                this.Log().Error("An uncaught error occured during Application initialization: " + ex.Message, ex);
                // Outside test mode the user sees the message and stack trace and the process
                // exits with code 0; in test mode the exception is rethrown, so the exit is never
                // reached.
                if (!testMode)
                {
                    MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, @"Error starting " + Configuration.WOAStandaloneVersionText);
                }
                else
                {
                    throw;
                }
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Configure Caliburn bootstrapper.
        /// IMPORTANT: This method MUST NOT register code.
        /// </summary>
        protected override void Configure()
        {
            _unityContainer = _containerFactory.CreateApplicationContainer();

            // Registering the bootstrapper lets resolved classes reach it to open new windows or
            // exit the application.
            _unityContainer.RegisterInstance<IxvetiaBootstrapperCaliburn>(this);

            // Every binding created by convention gets ValidatesOnExceptions, so an exception
            // thrown in a property setter shows as a validation error.
            ConventionManager.ApplyValidation = (binding, viewModelType, property) => { binding.ValidatesOnExceptions = true; };

            // set up some special values for action handlers
            MessageBinder.SpecialValues["$selectionChangedFirstItem"] = (context) =>
            {
                // The cast assumes a SelectionChanged event; selecting one item returns that
                // item's ToString(), while an event with no added items returns null.
                if (context != null && context.EventArgs != null && ((SelectionChangedEventArgs)context.EventArgs).AddedItems.Count > 0)
                {
                    return ((SelectionChangedEventArgs)context.EventArgs).AddedItems[0].ToString();
                }
                return null;
            };

            InitializeInheritanceViewLocator();
        }


        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // In test mode Init has already called Configuration.Init.
            if (!Configuration.IsTestMode)
            {
                Configuration.Init(Configuration.ProgramType.IxvetiaStandalone);
            }

            UnityContainer.Resolve<INotificationService>().ShowNotificationByMessageKey(NotificationType.Info, "APPLICATION_STARTED", true);

            // The busy state and loading window cover the WCF start and the first window creation;
            // in test mode no loading window exists and the null-conditional calls skip it.
            DispatcherHelper.SetWindowBusyState(true);
            var loadingWindow = IsTestMode ? null : new LoadingWindow();
            loadingWindow?.Show();

            UnityContainer.Resolve<IWcfConnectionManager>().Start();
            UnityContainer.Resolve<IWcfConnectionManager>().WcfClientStatusChanged += IxvetiaBootstrapperCaliburn_StatusChanged;
            // In test mode the shell view model is created but never shown.
            CreateNewWindow(!IsTestMode);
            PreloadCahedUiItems();

            loadingWindow?.Close();
            DispatcherHelper.SetWindowBusyState(false);
        }

        protected override object GetInstance(Type service, string key)
        {
            // A null or empty key resolves the default registration; any other key resolves the
            // named one.
            return string.IsNullOrEmpty(key)
                           ? UnityContainer.Resolve(service)
                           : UnityContainer.Resolve(service, key);
        }

        protected override void BuildUp(object instance)
        {
            // Unity injects dependencies first, then Caliburn's own BuildUp runs on the returned
            // instance.
            instance = UnityContainer.BuildUp(instance);

            base.BuildUp(instance);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return UnityContainer.ResolveAll(service);
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            // The container is null if Configure never ran.
            UnityContainer?.Dispose();
        }

        protected override void OnUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // When an inner exception exists, only its type and message are reported; for example,
            // a wrapper exception around an ArgumentException shows the ArgumentException.
            var exception = e.Exception.InnerException == null ? $"{e.Exception.GetType()}: {e.Exception.Message}" : $"{e.Exception.InnerException.GetType()}: {e.Exception.InnerException.Message}";
            var exceptionWithSender = $"{sender} has thrown an Exception:\n{exception}";
            var stackTrace = "NOT_AVAILABLE";
            // A failure while building the trace is swallowed, leaving "NOT_AVAILABLE" so the
            // notification still goes out.
            try { stackTrace = Environment.StackTrace + "\n-\n" + (e?.Exception?.InnerException != null ? e?.Exception?.InnerException?.StackTrace : e?.Exception?.StackTrace); } catch (Exception) { }
            try
            {
                UnityContainer.Resolve<INotificationService>().ShowNotificationByMessage(NotificationType.Error, $"{e.Exception.GetType()}: {exceptionWithSender}\n\n{stackTrace}");
                // The exception is marked handled only after the notification succeeds; if
                // resolving or showing it throws, it is just logged and WPF's default handling
                // continues.
                e.Handled = true;
            }
            catch (Exception)
            {
                this.Log().Error(exceptionWithSender);
            }
        }

        protected override IEnumerable<Assembly> SelectAssemblies()
        {
            // Caliburn looks for views and view models only in this assembly and in the one
            // containing BaseWindow.
            return new[]
                       {
                            Assembly.GetExecutingAssembly(),
                            typeof(BaseWindow).Assembly,
                       };
        }

        private void InitializeInheritanceViewLocator()
        {
            // The existing locator is captured before it is replaced, so the wrapper can still
            // call it.
            var defaultLocator = ViewLocator.LocateTypeForModelType;
            ViewLocator.LocateTypeForModelType = (modelType, displayLocation, context) =>
            {
                var result = defaultLocator(modelType, displayLocation, context);

                // Walks up the base classes until a view is found; a view model with no view of
                // its own uses its base class's view, and the walk stops at object and returns
                // null.
                while (result == null && modelType != typeof(object))
                {
                    modelType = modelType.BaseType;
                    result = defaultLocator(modelType, displayLocation, context);
                }

                return result;
            };
        }

        /// <summary>
        /// Returns a Unity Container for a new Window
        /// </summary>
        public IUnityContainer GetWindowUnityContainer()
        {
            // Each window gets its own child container built from the application container,
            // keeping per-window registrations apart.
            return _containerFactory.CreateShellContainer(UnityContainer);
        }

        /// <summary>
        /// Show a new Window / Shell
        /// </summary>
        public IShellViewModel CreateNewWindow(bool show)
        {
            var windowUnityContainer = GetWindowUnityContainer();

            var shellViewModel = windowUnityContainer.Resolve<IShellViewModel>();
            if (show)
            {
                // The shell is shown through the window container's own window manager, then found
                // and activated through the application-wide IxvetiaWindowManager.
                windowUnityContainer.Resolve<IWindowManager>().ShowWindowAsync(shellViewModel);
                WindowHelper.ActivateWindow(UnityContainer.Resolve<IxvetiaWindowManager>().GetMainWindow(shellViewModel));
            }

            return shellViewModel;
        }
        private void IxvetiaBootstrapperCaliburn_StatusChanged(object sender, WcfStatusEventArgs e)
        {
            // Only in dev configuration; the message is formatted with the connector type and the
            // endpoint URI, which may be null.
            if (Configuration.IsDev)
            {
                UnityContainer.Resolve<INotificationService>().ShowNotificationByMessage(e.IsRunning ? NotificationType.Info : NotificationType.Warning,
                    string.Format(e.IsRunning ? GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED")
                                : GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_DISCONNECTED"), e.ConnectorType, e.Endpoint?.Address?.Uri));
            }
        }

        public void FocusShellView(IViewAware view)
        {
            WindowHelper.ActivateWindow(UnityContainer.Resolve<IxvetiaWindowManager>().GetMainWindow(view));
        }
        public void HideShellView(IViewAware view)
        {
            WindowHelper.DeActivateWindow(UnityContainer.Resolve<IxvetiaWindowManager>().GetMainWindow(view));
        }

        public void ExitApplication()
        {
            // WCF is stopped before the callback runs and before Environment.Exit ends the
            // process.
            UnityContainer.Resolve<IWcfConnectionManager>().Stop();
            if (_onExitCallback != null)
            {
                _onExitCallback();
            }
            Environment.Exit(0);
        }

        private void PreloadCahedUiItems()
        {
            Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services.ServiceElementService.PreLoadContextMenu();
        }
    }
}
