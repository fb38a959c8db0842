/*
 * Unity container extension that registers the application-wide services and the project
 * configuration objects once it is added to a container. Initialize registers services before
 * configs, but nothing is built at that point: each type is created on its first resolve. Most
 * mappings are per-container singletons, so every consumer shares one instance. The file dialog
 * and message dialog services are transient and give a new object for each resolve.
 */
using Caliburn.Micro;
using System.Windows.Threading;
using Unity;
using Unity.Extension;
using Unity.Lifetime;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.NotificationService.Services;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.ToastNotifications;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone.DI.Modules.Application;

internal class ApplicationModule : UnityContainerExtension
{
  protected override void Initialize()
  {
    RegisterServices();
    RegisterConfigs();
  }

  /// <summary>
  /// Global IXVETIA services registration.
  /// </summary>
  private void RegisterServices()
  {
    // Taken when first resolved (the toast manager, on the UI thread at start-up), so building the
    // container loads no WPF type. Falls back to the resolving thread's dispatcher when no WPF
    // Application exists, for example in tests.
    Container.RegisterFactory<Dispatcher>(c => System.Windows.Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher,
      new ContainerControlledLifetimeManager());
    // The interface and the concrete ToastNotificationManager each get their own singleton
    // registration, so code asking for either one gets a single shared instance of that type.
    Container.RegisterType<INotificationService, AdornedToastNotificationService>(
      new ContainerControlledLifetimeManager());
    Container.RegisterType<ToastNotificationManager, ToastNotificationManager>(
      new ContainerControlledLifetimeManager());
    Container.RegisterType<IGlobalisationService, GlobalisationService>(new ContainerControlledLifetimeManager());
    Container.RegisterType<ILoggerService, LoggerService>(new ContainerControlledLifetimeManager());
    // Transient: every resolve builds a new file dialog service or message dialog view model, so
    // no state is shared between two dialogs.
    Container.RegisterType<IFileDialogsService, FileDialogs>(new TransientLifetimeManager());
    Container.RegisterType<IMessageDialogService, MessageDialogViewModel>(new TransientLifetimeManager());
    Container.RegisterType<IWindowManager, IxvetiaWindowManager>(new ContainerControlledLifetimeManager());
    Container.RegisterType<IWcfConnectionManager, WcfConnectionManager>(new ContainerControlledLifetimeManager());
    Container.RegisterType<PortalsManagerService, PortalsManagerService>(new ContainerControlledLifetimeManager());
    Container.RegisterType<IXmlCache, XmlCache>(new ContainerControlledLifetimeManager());
  }

  /// <summary>
  /// Configs
  /// </summary>
  private void RegisterConfigs()
  {
    // Both are registered as concrete types with container lifetime, so all consumers read and
    // change the same configuration objects.
    Container.RegisterType<CommonGroundProjectConfiguration>(new ContainerControlledLifetimeManager());
    Container.RegisterType<CommonGroundProjectConfigurationContainer>(new ContainerControlledLifetimeManager());
  }
}
