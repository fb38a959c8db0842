using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Window;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: a page's long-running work is cancelled when a project is closed or loaded.
    /// </summary>
    [TestFixture]
    public class BasePageTest
    {
        private class ProjectEvent : BaseEvent
        {
        }

        /// <summary>Test mode: the page sets its flag on the publishing thread (no UI thread here).</summary>
        [SetUp]
        public void TestMode() => Configuration.IsTestMode = true;

        [TearDown]
        public void NoTestMode() => Configuration.IsTestMode = false;

        [Test]
        public void ClosingOrLoadingAProjectCancelsThePageOtherEventsDoNot()
        {
            var aggregator = new EventAggregator();
            var page = new BasePage();
            page.Reset(aggregator);

            aggregator.PublishOnCurrentThreadAsync(new ProjectEvent { EventType = EventType.SAVED_EVENT }).Wait();
            Assert.That(page.IsCancled, Is.False);

            aggregator.PublishOnCurrentThreadAsync(new ProjectEvent { EventType = EventType.PROJECT_CLOSED_EVENT }).Wait();
            Assert.That(page.IsCancled, Is.True);

            page.Reset(aggregator);
            aggregator.PublishOnCurrentThreadAsync(new ProjectEvent { EventType = EventType.PROJECT_LOADED_EVENT }).Wait();
            Assert.That(page.IsCancled, Is.True);
        }
    }
}
