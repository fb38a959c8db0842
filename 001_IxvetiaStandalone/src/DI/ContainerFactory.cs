/*
 * Builds the Unity containers: a root application container set up by ApplicationModule, and shell
 * child containers set up by ShellModule on top of it. The factory registers itself in each
 * application container and remembers the latest one, so the parameterless CreateShellContainer
 * works only after CreateApplicationContainer has run.
 */
using Unity;
using Ixvetia.Standalone.DI.Modules.Application;
using Ixvetia.Standalone.DI.Modules.Shell;

namespace Ixvetia.Standalone.DI
{
    /// <summary>
    /// Provides the application container and shell container.
    /// </summary>
    public class ContainerFactory : IContainerFactory
    {
        private IUnityContainer _lastApplicationContainer;

        public ContainerFactory()
        {
        }

        public IUnityContainer CreateApplicationContainer()
        {
            IUnityContainer applicationContainer = new UnityContainer();

            // Lets resolved code reach this same factory later to create shell containers.
            applicationContainer.RegisterInstance<IContainerFactory>(this);

            applicationContainer.AddNewExtension<ApplicationModule>();

            _lastApplicationContainer = applicationContainer;

            return applicationContainer;
        }

        public IUnityContainer CreateShellContainer()
        {
            if (_lastApplicationContainer == null)
            {
                throw new System.InvalidOperationException(
                    "A ApplicationContainer must be created before the shell container can be instantiated.");
            }

            return CreateShellContainer(_lastApplicationContainer);
        }

        public IUnityContainer CreateShellContainer(IUnityContainer applicationContainer)
        {
            if (applicationContainer == null)
            {
                throw new System.ArgumentNullException(nameof(applicationContainer));
            }

            // A child container resolves types it lacks from the application container, while its
            // own registrations stay private to this shell.
            IUnityContainer shellContainer = applicationContainer.CreateChildContainer();
            shellContainer.AddNewExtension<ShellModule>();

            return shellContainer;
        }
    }
}
