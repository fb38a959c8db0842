/*
 * Declares two parameterless calls: one updates the project language, the other the language.
 */
namespace Ixvetia.Standalone.Shared.Caliburn
{
    public interface IGlobalisedExternUpdated
    {
        void UpdateProjectLanguage();

        void UpdateLanguage();
    }
}
