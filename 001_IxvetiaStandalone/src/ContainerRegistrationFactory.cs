/*
 * Hands out a new ContainerRegistration on every GetRegistration call.
 */
namespace Ixvetia.Standalone
{
    public class ContainerRegistrationFactory
    {
        public IContainerRegistration GetRegistration()
        {
            return new ContainerRegistration();
        }
    }
}
