/*
 * Test counterpart of ContainerFactory that builds containers from ApplicationTestModule and
 * ShellTestModule. It keeps no reference to the application container, so shell containers must be
 * created by passing one in.
 */
using System;
using Unity;
using Ixvetia.Standalone.DI.Modules.Application;
using Ixvetia.Standalone.DI.Modules.Shell;

namespace Ixvetia.Standalone.DI
{
    /// <summary>
    /// Provides the application container and shell container.
    /// </summary>
    public class TestContainerFactory : IContainerFactory
    {
        public TestContainerFactory()
        {

        }

        public IUnityContainer CreateApplicationContainer()
        {
            IUnityContainer applicationContainer = new UnityContainer();

            applicationContainer.RegisterInstance<IContainerFactory>(this);

            applicationContainer.AddNewExtension<ApplicationTestModule>();

            return applicationContainer;
        }

        public IUnityContainer CreateShellContainer()
        {
            // No application container is remembered here, so there is nothing to build on;
            // callers must use the overload that takes one.
            throw new NotSupportedException();
        }

        public IUnityContainer CreateShellContainer(IUnityContainer applicationContainer)
        {
            if (applicationContainer == null)
            {
                throw new ArgumentNullException(nameof(applicationContainer));
            }

            IUnityContainer shellContainer = applicationContainer.CreateChildContainer();
            shellContainer.AddNewExtension<ShellTestModule>();

            return shellContainer;
        }
    }
}
