/*
 * Creates the same portal account twice through the page, once with a full home page URL and a
 * padded user name. It checks that the manager's collection gets one entry at the portal root,
 * which the page lists and selects.
 */
using System.Collections.ObjectModel;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Portal;
using Ixvetia.Standalone.Shared.Wizard.Portal;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: the portal page adds a new portal account to the configured portals and selects it.
    /// </summary>
    [TestFixture]
    public class PortalAccountsViewModelTest
    {
        [Test]
        public void ANewAccountIsConfiguredOnceAtThePortalRootAndSelected()
        {
            var portals = new ObservableCollection<PortalConnection>();
            var manager = new Mock<IPortalsManagerService>();
            // The page works on this collection, so entries it adds can be read from portals.
            manager.Setup(m => m.ConfiguredPortals).Returns(portals);
            var page = new PortalAccountsViewModel(manager.Object);
            page.Reset(null, null);

            page.CreatePortalUrl = "https://127.0.0.1/portal/home/index.html";
            page.CreateNewUsername = " editor ";
            page.CreateNewUser();
            page.CreatePortalUrl = "https://127.0.0.1/portal";
            page.CreateNewUsername = "editor";
            // Same root and user as the first call, so no second entry is added.
            page.CreateNewUser();

            Assert.That(portals.Count, Is.EqualTo(1));
            Assert.That(portals[0].PortalUrl, Is.EqualTo("https://127.0.0.1/portal"));
            Assert.That(portals[0].Username, Is.EqualTo("editor"));
            Assert.That(page.Accounts, Is.EqualTo(portals));
            Assert.That(page.SelectedAccount, Is.SameAs(portals[0]));
        }
    }
}
