/*
 * Reuses every application registration, then maps the notification, file dialog and message
 * dialog interfaces to fixed mock instances.
 */
using Unity;
using Unity.Lifetime;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.FileDialogs;

namespace Ixvetia.Standalone.DI.Modules.Application;

internal class ApplicationTestModule : ApplicationModule
{
  protected override void Initialize()
  {
    // This must run first, because a later registration for the same interface replaces the
    // earlier transient or singleton mapping.
    base.Initialize();
    Container.RegisterInstance<INotificationService>(new TestMockNotificationService(),
      new ContainerControlledLifetimeManager());
    Container.RegisterInstance<IFileDialogsService>(new TestMockFileDialogs(), new ContainerControlledLifetimeManager());
    Container.RegisterInstance<IMessageDialogService>(new TestMockMessageDialogService(),
      new ContainerControlledLifetimeManager());
  }
}
