/*
 * Caliburn.Micro screen base that registers each new instance with
 * GlobalisationUpdateScreenProperty.
 */
namespace Ixvetia.Standalone.Shared.Caliburn
{
    using global::Caliburn.Micro;
    using global::Ixvetia.Globalisation.Helper;
    
    public abstract class GlobalisedScreen : Screen
    {
        public GlobalisedScreen()
        {
            GlobalisationUpdateScreenProperty.RegisterViewModelToUpdate(this);
        }
    }
}
