using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Ixvetia.WebOffice;
using Ixvetia.WebOffice.Rest.Tests;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The ribbon's publish and reload and the settings' online test, through the window's BribeRo service (023) as the
    /// shell container builds it, with the window profile's WebOffice URL pointing at a local servlet on 127.0.0.1. The
    /// ribbon methods live on ProjectViewModel, and ProjectService.WOShowPublish, RibbonActionReloadWebOffice and
    /// ShellViewModel.TestWebOfficeConnection first set the busy cursor (PresentationCore): Mono has neither, so each job
    /// starts at the service call they make.
    /// </summary>
    [TestFixture]
    public class RibbonWebOfficeJobsTest : ProjectWindowFixture
    {
        private const string Res = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RES xmlns=\"http://schema.arbortext.com/SynergyTransactionResult/1.0\" version=\"1.0\"><RESOURCES>{0}</RESOURCES></RES>";
        private const string Login = "<SYN_CS session_id=\"in-7\" server_id=\"\" server_version=\"9.3\"/>";

        private LocalWebOffice _servlet;
        private string _loginAnswer;
        private IBribeRoService _bribeRo;
        private List<string> _errors;

        [SetUp]
        public void StartServlet()
        {
            _loginAnswer = Login;
            _errors = new List<string>();
            _servlet = new LocalWebOffice(r => new LocalWebOffice.Reply
            {
                Body = r.Query.Contains("client=webauthor") ? _loginAnswer : string.Format(Res, "<RESOURCE id=\"roads\"/>")
            });
            // the WebOffice settings of the window's profile, as the application settings enter them
            Profile.WOUrl = _servlet.BaseUrl;
            Profile.WOAdminPassword = "secret";
            _bribeRo = Shell.Resolve<IBribeRoService>();
            ((BribeRoService)_bribeRo).Timeout = 0;
        }

        [TearDown]
        public void StopServlet() => _servlet.Dispose();

        private string LastQuery() => HttpUtility.UrlDecode(_servlet.Requests.Last().Query);

        [Test]
        public async Task PublishReloadsTheOpenedProjectByItsId()
        {
            var project = OpenProject("roads");

            // as ProjectService.WOShowPublish publishes the window's project
            var result = await _bribeRo.PublishApplication(project.WOProjectID, (message, error) => { if (error) _errors.Add(message); });

            Assert.IsTrue(result.Succeeded, result.Message);
            Assert.That(_errors, Is.Empty);
            StringAssert.StartsWith("?client=webauthor&password=secret&", HttpUtility.UrlDecode(_servlet.Requests[0].Query));
            StringAssert.Contains("session_id=in-7|subaction=reload|type=PROJECT|id=roads", LastQuery());
        }

        [Test]
        public async Task ReloadReloadsTheApplication()
        {
            // as RibbonActionReloadWebOffice reloads
            var result = await _bribeRo.ReloadApplication((message, error) => { if (error) _errors.Add(message); });

            Assert.IsTrue(result.Succeeded, result.Message);
            Assert.That(_errors, Is.Empty);
            StringAssert.Contains("session_id=in-7|subaction=reload|type=APPLICATION", LastQuery());
        }

        [Test]
        public async Task OnlineTestTellsAnAcceptedFromARejectedPassword()
        {
            // as ShellViewModel.TestWebOfficeConnection asks, and reads IsLoginRejected for its message
            Assert.IsTrue(await _bribeRo.TestIsOnlineAsync());
            Assert.IsFalse(_bribeRo.IsLoginRejected);

            _loginAnswer = "<SYN_CS session_id=\"\"/>";
            Assert.IsFalse(await _bribeRo.TestIsOnlineAsync());
            Assert.IsTrue(_bribeRo.IsLoginRejected);
        }
    }
}
