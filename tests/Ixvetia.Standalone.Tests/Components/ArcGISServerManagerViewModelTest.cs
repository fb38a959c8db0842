/*
 * Shows the server manager dialog for two publisher users through a mocked window manager. It
 * checks the manager page URLs offered and which one is preselected.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Standalone.Component.ArcGISServerManager;
using Ixvetia.XmlModel.Bralemex.Model;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the server manager dialog offers the manager page of each publisher user's ArcGIS server.
    /// </summary>
    [TestFixture]
    public class ArcGISServerManagerViewModelTest
    {
        [Test]
        public void EachServerOffersItsManagerPageAndTheFirstIsChosen()
        {
            var windowManager = new Mock<IWindowManager>();
            var dialog = new ArcGISServerManagerViewModel { WindowManager = windowManager.Object };
            // The mock completes the dialog call at once with true.
            windowManager.Setup(w => w.ShowDialogAsync(dialog, null, null)).Returns(Task.FromResult<bool?>(true));

            dialog.ShowDialog(new List<PublisherUser>
            {
                new PublisherUser { ServerUrl = "https://127.0.0.1/arcgis" },
                new PublisherUser { ServerUrl = "https://127.0.0.1/server/" },
            });

            // manager is appended to each server URL, with one slash whether or not the URL
            // already ends in one.
            Assert.That(dialog.ArcGisServerUrls, Is.EqualTo(new[] { "https://127.0.0.1/arcgis/manager", "https://127.0.0.1/server/manager" }));
            Assert.That(dialog.SelectedArcGisServerUrl, Is.EqualTo("https://127.0.0.1/arcgis/manager"));
            // Checks that the dialog was handed to the window manager.
            windowManager.Verify(w => w.ShowDialogAsync(dialog, null, null));
        }
    }
}
