/*
 * Wizard state type that adds no members to WizardState.
 */
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.FullTextSearchWizard.Model
{
    public class FullTextSearchWizardState : WizardState
    {
    }
}
