using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
using Ixvetia.XmlModel.Bralemex.Service;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests
{
    /// <summary>
    /// Job: the start builds the application container and a shell container for each window (DI modules), and every
    /// registered service resolves with its [Dependency] members handed in. Built as IxvetiaBootstrapperCaliburn does
    /// in test mode (ProjectWindowFixture: TestContainerFactory, whose dialog and notification services are the modules'
    /// test mocks).
    /// </summary>
    [TestFixture]
    public class ContainerFactoryTest : Jobs.ProjectWindowFixture
    {
        /// <summary>
        /// Registrations whose implementation loads WPF types (views, windows, wizards and assistants built on WPF
        /// controls), which Mono does not have; ProjectService and ShellManagerService are handed such view models and
        /// the bootstrapper. The window manager is WPF too: the test hands in a mock in its place.
        /// </summary>
        private static readonly string[] Wpf =
        {
            "Dispatcher", "ToastNotificationManager", "IShellViewModel", "ShellManagerService", "ProjectService",
            "ProjectViewModel", "ProjectPublishedViewModel", "AddLayerAssistantViewModel", "CreateServiceAssistantViewModel",
            "UserManagementStagingCleanUpWizardViewModel", "TranslateLanguagesWizard", "IntegrationWizard",
            "SelectIdentifyLayerWizard", "PrintTemplateWizard", "FullTextSearchWizard", "EditLayersWizard",
            "SelectQueryLayerWizard", "CreateProjectWizard", "CreateApplicationProfileWizard",
        };

        [Test]
        public void EveryRegisteredServiceButTheWpfOnesResolvesWithItsDependenciesHandedIn()
        {
            var registrations = Shell.Registrations.ToList();
            Assert.That(Wpf, Is.SubsetOf(registrations.Select(r => r.RegisteredType.Name)));

            var notHandedIn = registrations.Where(r => !Wpf.Contains(r.RegisteredType.Name))
                .SelectMany(r => DependenciesNotHandedIn(Shell.Resolve(r.RegisteredType, r.Name)))
                .ToList();

            Assert.That(notHandedIn, Is.Empty);
            // the tree's connector names come from this window's connection manager
            Assert.That(Shell.Resolve<IConnectorInformationDecorator>(),
                Is.SameAs(Shell.Resolve<EsriConnectorProjectConnectionManager>().EsriConnectorProjectConnectionManagerConnectorInformation));
            // the TOC synchronisation locks, unlocks and reports its changes on the window's aggregator
            Assert.That(Shell.Resolve<TakeTocFromServiceViewModel>().EventAggregator, Is.SameAs(Shell.Resolve<IEventAggregator>()));
        }

        private static System.Collections.Generic.IEnumerable<string> DependenciesNotHandedIn(object service) =>
            service.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.GetCustomAttribute<DependencyAttribute>() != null && p.GetValue(service) == null)
                .Select(p => service.GetType().Name + "." + p.Name);
    }
}
