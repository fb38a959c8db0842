/*
 * Test variant of ShellModule that runs all the shell registrations, then swaps three services for
 * mock instances.
 */
using System.Diagnostics.CodeAnalysis;
using Unity;
using Unity.Lifetime;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
using Ixvetia.Standalone.DI.Modules.Application;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Keyboard;

namespace Ixvetia.Standalone.DI.Modules.Shell
{
    /// <summary>
    /// Registers all shell interfaces.
    /// </summary>
    public class ShellTestModule : ShellModule
    {
        [SuppressMessage("Ordnung", "FxCop.Category.Portability.UseOfNonPortableApi")]
        protected override void Initialize()
        {
            // Runs first because Unity keeps the last registration for a type, so the mocks below
            // override what the shell modules registered.
            base.Initialize();
            Container.RegisterInstance<IDeleteReferencesViewModel>(new TestMockDeleteReferencesViewModel(), new ContainerControlledLifetimeManager());
            // The file dialog and keyboard services become single shared mocks within the shell
            // container, where the base registers them as transient.
            Container.RegisterInstance<IFileDialogsService>(new TestMockFileDialogs(), new ContainerControlledLifetimeManager());
            Container.RegisterInstance<IKeyboardMouseService>(new TestMockKeyboard(), new ContainerControlledLifetimeManager());
        }
    }
}
