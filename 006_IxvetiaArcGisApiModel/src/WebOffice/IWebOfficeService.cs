using System;

namespace Ixvetia.ArcGisApi.Model.WebOffice
{
    /// <summary>
    /// Answers a connector's questions about the WebOffice project open in the Standalone.
    /// </summary>
    public interface IWebOfficeService
    {
        PrintTemplateList GetWebOfficePrintTemplates(Guid connectorInstanceId);

        WebOfficeProject GetWebOfficeProject(Guid connectorInstanceId);
    }
}
