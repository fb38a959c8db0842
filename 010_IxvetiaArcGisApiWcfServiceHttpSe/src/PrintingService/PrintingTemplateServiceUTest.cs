/*
 * NUnit tests for PrintingTemplateService.GetTemplates that use Moq. Before each test, SetUp
 * builds fresh mocks and a partial mock of the service, so the real service code runs against a
 * stubbed printing REST API that returns canned PrintTemplatesDto responses. The tests set up the
 * GP template call when the last argument is false and the SOE template call when it is true. The
 * assertions then check how errors and warnings at the template level and at the response level
 * end up on the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using NUnit.Framework;
using NUnit.Framework.Internal.Execution;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService
{
    public class PrintingTemplateServiceUTest
    {
        /// <summary>
        /// The setters are private and SetUp reassigns all three properties, so no stubbed
        /// behaviour carries over from one test to the next.
        /// </summary>
        public Mock<PrintingTemplateService> ServiceMock { get; private set; }
        public Mock<IWebauthorPrintingApi> RestApiMock { get; private set; }
        public Mock<IConfigurationProfileServiceSettings> ConfigurationProfileMock { get; private set; }

        /// <summary>
        /// NUnit runs this before every test method in the class.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            RestApiMock = new Mock<IWebauthorPrintingApi>();
            ConfigurationProfileMock = new Mock<IConfigurationProfileServiceSettings>();

            // With CallBase set to true, Moq runs the real PrintingTemplateService members instead
            // of returning defaults. The two arguments are forwarded to a real constructor, so
            // they must match its signature or creating Object fails.
            ServiceMock = new Mock<PrintingTemplateService>(ConfigurationProfileMock.Object, RestApiMock.Object)
            {
                CallBase = true
            };
        }

        [Test]
        public async Task TestGetPrintTemplates()
        {
            // It.IsAny on all four string parameters makes the stub answer for any URL and
            // credentials. It returns an already completed task holding one template named test,
            // with no error and an empty warning list.
            RestApiMock.Setup(m => m.GetGpTemplatesAsync(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(Task.FromResult(new PrintTemplatesDto()
            {
                Error = null,
                Templates = new List<PrintTemplateDto>()
                {
                    new PrintTemplateDto(null, null, "test")
                },
                Warnings = new List<WarningDto>()
            }));

            // Passing false leads to the GP template call stubbed above.
            var result = await ServiceMock.Object.GetTemplates("http://test", "testUser", "testPassword", false);
            
            // The template count must be exactly 1, and the response-level error fields must stay
            // empty when the DTO's Error is null.
            Assert.AreEqual(1, result.PrintTemplates.Count);
            Assert.IsTrue(string.IsNullOrEmpty(result.ErrorMessage));
            Assert.IsNull(result.Error);
            
            Assert.AreEqual("test", result.PrintTemplates.FirstOrDefault().Name);
            // The template was built with null warnings, but Count is read without a null check,
            // so the result must be an empty list rather than null.
            Assert.AreEqual(0, result.PrintTemplates.FirstOrDefault().Warnings.Count);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().Error);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().ErrorMessage);
        }
        
        [Test]
        public async Task TestGetPrintTemplatesFromSoe()
        {
            // Only the SOE call is stubbed here, so this test checks that passing true takes that
            // path.
            RestApiMock.Setup(m => m.GetSoeTemplatesAsync(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(Task.FromResult(new PrintTemplatesDto()
            {
                Error = null,
                Templates = new List<PrintTemplateDto>()
                {
                    new PrintTemplateDto(null, null, "test")
                },
                Warnings = new List<WarningDto>()
            }));

            // Passing true selects the SOE template call.
            var result = await ServiceMock.Object.GetTemplates("http://test", "testUser", "testPassword", true);
            
            Assert.AreEqual(1, result.PrintTemplates.Count);
            Assert.IsTrue(string.IsNullOrEmpty(result.ErrorMessage));
            Assert.IsNull(result.Error);
            
            Assert.AreEqual("test", result.PrintTemplates.FirstOrDefault().Name);
            Assert.AreEqual(0, result.PrintTemplates.FirstOrDefault().Warnings.Count);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().Error);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().ErrorMessage);
        }
        
        [Test]
        public async Task TestGetPrintTemplateWarning()
        {
            // The warning is nested inside the template, not on the response. Going by the
            // assertions below, WarningDto takes its arguments in the order type, element id,
            // description.
            RestApiMock.Setup(m => m.GetGpTemplatesAsync(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(Task.FromResult(new PrintTemplatesDto()
            {
                Error = null,
                Templates = new List<PrintTemplateDto>()
                {
                    new PrintTemplateDto(null, new List<WarningDto>()
                    {
                        new WarningDto("testtype", "elementId", "desc")
                    }, "test")
                },
                Warnings = new List<WarningDto>()
            }));

            var result = await ServiceMock.Object.GetTemplates("http://test", "testUser", "testPassword", false);
            
            Assert.AreEqual(1, result.PrintTemplates.Count);
            Assert.IsTrue(string.IsNullOrEmpty(result.ErrorMessage));
            Assert.IsNull(result.Error);
            
            Assert.AreEqual("test", result.PrintTemplates.FirstOrDefault().Name);
            // A template-level warning must stay attached to its template, with all three fields
            // copied unchanged.
            Assert.AreEqual(1, result.PrintTemplates.FirstOrDefault().Warnings.Count);
            Assert.AreEqual("desc", result.PrintTemplates.FirstOrDefault().Warnings.FirstOrDefault()?.Description);
            Assert.AreEqual("elementId", result.PrintTemplates.FirstOrDefault().Warnings.FirstOrDefault()?.ElementId);
            Assert.AreEqual("testtype", result.PrintTemplates.FirstOrDefault().Warnings.FirstOrDefault()?.Type);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().Error);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().ErrorMessage);
        }
        
        [Test]
        public async Task TestGetPrintTemplatesWithWarning()
        {
            // Here the warning sits on the response itself, while the template carries none.
            RestApiMock.Setup(m => m.GetGpTemplatesAsync(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(Task.FromResult(new PrintTemplatesDto()
            {
                Error = null,
                Templates = new List<PrintTemplateDto>()
                {
                    new PrintTemplateDto(null, null, "test")
                },
                Warnings = new List<WarningDto>()
                {
                    new WarningDto("testtype", "elementId", "desc")
                }
            }));

            var result = await ServiceMock.Object.GetTemplates("http://test", "testUser", "testPassword", false);
            
            Assert.AreEqual(1, result.PrintTemplates.Count);
            Assert.IsTrue(string.IsNullOrEmpty(result.ErrorMessage));
            Assert.IsNull(result.Error);
            
            Assert.AreEqual("test", result.PrintTemplates.FirstOrDefault().Name);
            // Response-level warnings must appear on result.Warnings with the same description,
            // element id and type.
            Assert.AreEqual(1, result.Warnings.Count);
            Assert.AreEqual("desc", result.Warnings.FirstOrDefault()?.Description);
            Assert.AreEqual("elementId", result.Warnings.FirstOrDefault()?.ElementId);
            Assert.AreEqual("testtype", result.Warnings.FirstOrDefault()?.Type);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().Error);
            Assert.IsNull(result.PrintTemplates.FirstOrDefault().ErrorMessage);
        }
        
        [Test]
        public async Task TestGetPrintTemplatesWithErrors()
        {
            // Error is not set on the response, so only the template carries an error. Going by
            // the assertions below, the first ErrorDto argument becomes the template's
            // ErrorMessage, and code 525 is expected to map to MapErrorType.Unknown.
            RestApiMock.Setup(m => m.GetGpTemplatesAsync(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(Task.FromResult(new PrintTemplatesDto()
            {
                Templates = new List<PrintTemplateDto>()
                {
                    new PrintTemplateDto(new ErrorDto("testError", "testErrorDesc", 525), null, "test")
                },
                Warnings = new List<WarningDto>()
            }));

            var result = await ServiceMock.Object.GetTemplates("http://test", "testUser", "testPassword", false);
            
            Assert.AreEqual(1, result.PrintTemplates.Count);
            // An error on a single template must leave the response-level Error and ErrorMessage
            // empty, because failures are reported per template.
            Assert.IsTrue(string.IsNullOrEmpty(result.ErrorMessage));
            Assert.IsNull(result.Error);
            
            Assert.AreEqual("test", result.PrintTemplates.FirstOrDefault().Name);
            // Any change to the integer-to-error-type mapping that moves code 525 away from
            // Unknown will break this assertion.
            Assert.AreEqual(MapErrorType.Unknown, result.PrintTemplates.FirstOrDefault().Error);
            Assert.AreEqual("testError", result.PrintTemplates.FirstOrDefault().ErrorMessage);
        }
    }
}
