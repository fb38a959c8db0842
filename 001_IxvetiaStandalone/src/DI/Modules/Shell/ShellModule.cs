/*
 * Sets up a shell container by registering the container itself, then adding the shell service
 * registrations and the shell view model registrations, in that order.
 */
using System.Diagnostics.CodeAnalysis;
using Unity;
using Unity.Extension;
using Unity.Lifetime;

namespace Ixvetia.Standalone.DI.Modules.Shell
{
    /// <summary>
    /// Registers all shell interfaces.
    /// </summary>
    public class ShellModule : UnityContainerExtension
    {
        [SuppressMessage("Ordnung", "FxCop.Category.Portability.UseOfNonPortableApi")]
        protected override void Initialize()
        {
            // Externally controlled, so the container does not take ownership of disposing itself.
            Container.RegisterInstance(Container as Unity.UnityContainer, new ExternallyControlledLifetimeManager());

            Container.AddNewExtension<ShellServiceModule>();
            Container.AddNewExtension<ShellViewModelModule>();
        }
    }
}
