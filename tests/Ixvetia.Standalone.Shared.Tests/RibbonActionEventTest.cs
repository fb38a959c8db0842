/*
 * Builds the task feedback panel through a Unity container and activates it in a conductor
 * collection. It then publishes two ribbon action events, one the panel's predicate accepts and
 * one it does not. Test mode is set around each test and reset afterwards.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Event;
using Moq;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: a ribbon action announces itself as an Event&lt;IBaseRibbonAction&gt;; the task feedback panel shown in
    /// the project view closes on any action its caller does not accept.
    /// </summary>
    [TestFixture]
    public class RibbonActionEventTest
    {
        [SetUp]
        public void TestMode() => Configuration.IsTestMode = true;

        [TearDown]
        public void NoTestMode() => Configuration.IsTestMode = false;

        [Test]
        public async Task AnotherRibbonActionClosesTheFeedbackPanelAnAcceptedOneDoesNot()
        {
            var aggregator = new EventAggregator();
            var container = new UnityContainer();
            // The aggregator registered here is the one the events are later published on.
            container.RegisterInstance<IEventAggregator>(aggregator);
            container.RegisterInstance(new Mock<INotificationService>().Object);
            var panel = container.Resolve<LogFeedbackControlViewModel>();
            var projectView = new Conductor<IScreen>.Collection.OneActive();
            await projectView.ActivateItemAsync(panel);
            var accepted = new Mock<IBaseRibbonAction>().Object;
            var other = new Mock<IBaseRibbonAction>().Object;

            // The last argument is the predicate, and it accepts only the first mocked action.
            await panel.ResetAsync(new Mock<IAssistantFunctionService>().Object, null, () => true, "Import", a => a == accepted);
            aggregator.PublishOnUiThreadSupportTesting(new Event<IBaseRibbonAction>(accepted, EventType.NewRibbonActionDone));
            // The accepted action leaves the panel among the conductor's items.
            Assert.That(projectView.Items, Does.Contain(panel));

            aggregator.PublishOnUiThreadSupportTesting(new Event<IBaseRibbonAction>(other, EventType.NewRibbonActionDone));
            // The other action removes the panel from the conductor.
            Assert.That(projectView.Items, Does.Not.Contain(panel));
        }
    }
}
