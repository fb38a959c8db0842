/*
 * Creates Unity containers: one for the application, and shell containers built either alone or
 * from an application container.
 */
using Unity;

namespace Ixvetia.Standalone.DI
{
  public interface IContainerFactory
  {
    IUnityContainer CreateApplicationContainer();

    IUnityContainer CreateShellContainer();

    IUnityContainer CreateShellContainer(IUnityContainer applicationContainer);
  }
}
