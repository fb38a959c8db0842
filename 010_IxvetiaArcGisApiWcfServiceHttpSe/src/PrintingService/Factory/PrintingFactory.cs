/*
 * Creates a new PrintingTemplateService on each call from the given profile, passing null as the
 * second constructor argument, where the tests supply a mocked printing API.
 */
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Factory
{
    public class PrintingFactory : IPrintingFactory
    {
        public PrintingTemplateService GetPrintingTemplateService(IConfigurationProfileServiceSettings configurationProfile)
        {
            return new PrintingTemplateService(configurationProfile, null);
        }
    }
}
