/*
 * Declares a read-only page name that a wizard page view model exposes.
 */
namespace Ixvetia.Standalone.Shared.Wizard
{
    public interface IWizardPageViewModel
    {
        string PageName { get; }
    }
}
