/*
 * Fills Unity containers in two scopes: the application, and a window, which also receives a
 * shared container and the bootstrapper. Both registration methods take an isMockTesting flag.
 */
using Unity;

namespace Ixvetia.Standalone
{
    public interface IContainerRegistration
    {
        //
        // Summary:
        //     Register all needed interfaces.
        void RegisterWindow(UnityContainer container, UnityContainer sharedContainer, IxvetiaBootstrapperCaliburn bootstrapper, bool isMockTesting);

        void RegisterApplication(UnityContainer container, bool isMockTesting);
    }
}
