/*
 * Caliburn.Micro conductor with one active screen among a collection; it registers each instance
 * with GlobalisationUpdateScreenProperty on construction.
 */
namespace Ixvetia.Standalone.Shared.Caliburn
{
    using global::Caliburn.Micro;
    using global::Ixvetia.Globalisation.Helper;

    public class GlobalisedScreenConductorOneActive : Conductor<Screen>.Collection.OneActive
    {
        public GlobalisedScreenConductorOneActive()
        {
            GlobalisationUpdateScreenProperty.RegisterViewModelToUpdate(this);
        }
    }
}
