/*
 * Supplies a PrintingTemplateService bound to the given configuration profile.
 */
using Ixvetia.Shared;
namespace Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Factory
{
    public interface IPrintingFactory
    {
        PrintingTemplateService GetPrintingTemplateService(IConfigurationProfileServiceSettings configurationProfile);
    }
}
