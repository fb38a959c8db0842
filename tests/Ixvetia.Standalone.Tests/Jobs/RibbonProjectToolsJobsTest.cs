using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.CheckAllProjects;
using Ixvetia.Standalone.Component.CheckAllProjects.Model;
using Ixvetia.Standalone.Component.CheckAllProjects.Service;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Component.UserManagementStaging;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The ribbon's project tools on projects of the test's own in the window's project folder. Each ribbon action takes
    /// ProjectViewModel; the URL path dialog is reset with the project tree (XmlTreeViewModel), the check of all projects
    /// and the copy of the schema keys first set the busy cursor (PresentationCore): Mono has none of these, so each job
    /// starts at the service its screen or action runs. The map-service connection replacement is reset with the project
    /// tree too and sets the busy cursor itself; what it lists is 008's GetServices (tested in 008), so it has no test here.
    /// </summary>
    [TestFixture]
    public class RibbonProjectToolsJobsTest : ProjectWindowFixture
    {
        [Test]
        public void UrlPathReplacementListsTheProjectsUrlsAndPathsByKind()
        {
            var project = OpenProject("roads");
            var urlPaths = new BralemexUrlPathService();

            // what UrlPathReplacementViewModel.CreateUrlPathsFromXml lists and its three filters sort (the root's
            // namespace declaration counts as a URL too); the services' server attributes are left to the map-service
            // connection replacement
            var found = urlPaths.SearchUrlsRelativeUrlsPaths(project.XmlModel.XMLDocument);

            Assert.That(found.Select(a => a.Name), Is.EquivalentTo(new[] { "xmlns:xsi", "templatepath", "homepage", "legend-href" }));
            Assert.That(found.Where(urlPaths.IsUrl).Select(a => a.Value), Is.EquivalentTo(new[] { "http://www.w3.org/2001/XMLSchema-instance", "https://www.example.org/roads" }));
            Assert.AreEqual("legend/roads.html", found.Single(urlPaths.IsUrlRelative).Value);
            Assert.AreEqual(@"D:\print\templates", found.Single(urlPaths.IsPath).Value);
        }

        /// <summary>
        /// LoadProjectService's last line takes the busy cursor off (PresentationCore), which Mono lacks; everything
        /// before it has run.
        /// </summary>
        private static void WithoutBusyCursor(Action job)
        {
            try
            {
                job();
            }
            catch (FileNotFoundException e) when (e.FileName?.StartsWith("PresentationCore") == true)
            {
            }
        }

        [Test]
        public void CheckAllProjectsMarksEachProjectOkOrFaulty()
        {
            WriteProject("roads");
            WriteProject("broken", Project.Replace("<tools>", "<unknown /><tools>"));
            var screen = Shell.Resolve<CheckAllProjectsViewModel>();
            // the project rows CheckAllProjectsViewModel.LoadProjects lists before its worker runs the check (the row of
            // the application configuration and its database come with its tree, XmlTreeViewModel)
            ProjectConfigurationDatabase.GetProjectsToOpen(Profile.WOProjectPath).ForEach(p => screen.Projects.Add(new ProjectToCheck(p, false)));
            screen.IsLoading = true;

            WithoutBusyCursor(() => new LoadProjectService().LoadProjects(screen, Shell.Resolve<INotificationService>(),
                Shell.Resolve<IMessageDialogService>(), Profile, Database, screen.Projects, null, 0));

            Assert.AreEqual(StatusEnum.OK, screen.Projects.Single(p => p.ProjectName == "roads").Status);
            var broken = screen.Projects.Single(p => p.ProjectName == "broken");
            Assert.AreEqual(StatusEnum.ERROR, broken.Status);
            StringAssert.Contains("unknown", broken.ValidationMessage);
            Assert.IsFalse(screen.IsLoading);
            Assert.IsFalse(screen.IsCanSave);
        }

        /// <summary>
        /// The repair run fails here at its first line, the busy cursor (PresentationCore, which Mono lacks).
        /// </summary>
        [Test]
        public void CheckAllProjectsCanSaveAgainAfterARepairRunFailed()
        {
            var screen = Shell.Resolve<CheckAllProjectsViewModel>();
            var saving = new List<bool>();
            screen.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(screen.IsSaving)) saving.Add(screen.IsSaving); };

            screen.RepairProjects();

            Assert.That(() => saving, Is.EqualTo(new[] { true, false }).After(10000, 100));
        }

        /// <summary>
        /// The go-live screen's reset on another ribbon action (UserManagementStagingGoLiveViewModel.Cancel) sets the busy
        /// cursor (PresentationCore) and is followed through the code.
        /// </summary>
        [Test]
        public void CheckAllProjectsAndSynchroniseUsersCloseWhenAnotherRibbonActionStarts()
        {
            var screen = Shell.Resolve<CheckAllProjectsViewModel>();
            var events = Shell.Resolve<IEventAggregator>();
            screen.Projects.Add(new ProjectToCheck(WriteProject("roads"), false));

            // each ribbon action announces itself as it starts (BaseRibbonAction.SendNewRibbonActionDone)
            new RibbonActionShowCheckAllProjects().SendNewRibbonActionDone(events);
            Assert.AreEqual(1, screen.Projects.Count);

            // the synchronise-users screen in the window's conductor, as its ribbon action opens it in ProjectViewModel
            // (WPF under Mono)
            var window = new Conductor<Screen>.Collection.OneActive();
            var synchroniseUsers = Shell.Resolve<UserManagementStagingSynchronizeUserViewModel>();
            window.Items.Add(synchroniseUsers);

            new RibbonActionSynchroniseUserUmdb().SendNewRibbonActionDone(events);
            Assert.IsEmpty(screen.Projects);
            Assert.That(window.Items, Is.EqualTo(new[] { synchroniseUsers }));

            new RibbonActionUrlPathReplacement().SendNewRibbonActionDone(events);
            Assert.IsEmpty(window.Items);
        }

        [Test]
        public void CopySchemaKeysWalksTheKeysOfTheProjectsSchema()
        {
            var project = OpenProject("roads");

            // the text RibbonActionDebugOutputSchemaKeys copies: its lines rest on hidden strings (008's Localisation
            // answers each line's key), so the one key's wrapper is all that is left of it (the keys, key references
            // and their targets it walks: XsdModelTest)
            Assert.AreEqual(".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E8",
                new BralemexSchemaDebugOutputSchemaKeysService().GetKeyKeyRefString(project));
        }
    }
}
