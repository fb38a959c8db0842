/*
 * Fetches print templates for a host from the WebOffice REST printing API and turns them into the
 * model's PrintTemplateCollection. The constructor stores the configuration profile first. That
 * order matters because, when no API client is injected, the default one is built from
 * ApiClientConfiguration, which reads that profile. GetTemplates calls the private fetch, which
 * picks the SOE or GP endpoint, then replaces null results with empty lists and maps each template
 * and the warnings with PrintMapper. Failures are not caught here; ServiceManagerService passes an
 * exception to GetPrintTemplatesException to get a collection that carries the error instead.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Mapper;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService
{
    public class PrintingTemplateService
    {
        public virtual IWebauthorPrintingApi WebOfficeApi { get; private set; }

        protected static ILog _Logger = new DefaultLoggerAdapter<PrintingTemplateService>();

        public IConfigurationProfileServiceSettings ConfigurationProfile { get; }

        public int MinimumRequiredDateWebMaps
        {
            get
            {
                return FeatureFlags.MinWebOfficeRestVersionNeededForPrintingTemplates;
            }
        }
        /// <summary>
        /// Both minimum values are passed to BaseService.GetConfiguration together with the profile
        /// and the client timeout; the version requirement is fixed at 0.
        /// </summary>
        public int MinimumRequiredVersion
        {
            get
            {
                return 0;
            }
        }

        public WebOffice.Rest.Client.Configuration ApiClientConfiguration
        {
            get
            {
                // Built anew on every read, so it reflects the profile as it is at that moment.
                return BaseService<ArcGisServiceInfo>.GetConfiguration(ConfigurationProfile, MinimumRequiredVersion, MinimumRequiredDateWebMaps, Ixvetia.Shared.Configuration.TimeOutWCFClientServerManager);
            }
        }

        public PrintingTemplateService(IConfigurationProfileServiceSettings configurationProfile, IWebauthorPrintingApi webOfficeApi = null)
        {
            ConfigurationProfile = configurationProfile;
            WebOfficeApi = webOfficeApi ?? new WebauthorPrintingApi(ApiClientConfiguration);
        }

        public async Task<PrintTemplateCollection> GetTemplates(string hostUrl, string username, string password, bool isSoe)
        {
            var templates = await GetPrintTemplatesFromService(hostUrl, username, password, isSoe);
            // A null response becomes an empty DTO with no templates and an empty warning list, so
            // the mapping below always has a list to work on.
            if (templates == null)
            {
                templates = new WebOffice.Rest.Model.PrintTemplatesDto(null, new List<WebOffice.Rest.Model.WarningDto>(), new List<WebOffice.Rest.Model.PrintTemplateDto>());
            }
            if (templates.Templates == null)
            {
                templates.Templates = new List<WebOffice.Rest.Model.PrintTemplateDto>();
            }

            return new PrintTemplateCollection()
            {
                PrintTemplates = templates?.Templates == null ? new List<PrintTemplate>() : templates.Templates.Select(m => new PrintMapper().MapPrintTemplate(m)).ToList(),
                Warnings = new PrintMapper().MapWarnings(templates.Warnings),
            };
        }

        private async Task<WebOffice.Rest.Model.PrintTemplatesDto> GetPrintTemplatesFromService(string hostUrl, string username, string password, bool isSoe)
        {
            WebOffice.Rest.Model.PrintTemplatesDto result = null;
            if (!isSoe)
            {
                // An empty or null password is sent as null; any other password is passed through
                // CFacade.EP with WO_ADMIN before the call. The language argument is derived from
                // the profile's language code.
                result = await WebOfficeApi.GetGpTemplatesAsync(hostUrl, username, string.IsNullOrEmpty(password) ? null : new CFacade().EP(password, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false), GlobalisationHelper.GetLanguageFromCode(ConfigurationProfile.Language));
            }
            else
            {
                result = await WebOfficeApi.GetSoeTemplatesAsync(hostUrl, username, string.IsNullOrEmpty(password) ? null : new CFacade().EP(password, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false), GlobalisationHelper.GetLanguageFromCode(ConfigurationProfile.Language));
            }

            return result;
        }

        public Tuple<MapErrorType, string> GetExceptionError(Exception ex)
        {
            var msg = new ServiceErrorHandler().GetError(ex);
            return msg;
        }

        /// <summary>
        /// Used by ServiceManagerService.GetPrintTemplates when GetTemplates throws: logs the
        /// message at debug level and returns a collection with only Error (Item1) and ErrorMessage
        /// (Item2) set, leaving the template list unset.
        /// </summary>
        internal PrintTemplateCollection GetPrintTemplatesException(Exception ex)
        {
            var msg = GetExceptionError(ex);
            _Logger.Debug($"{this.GetType()}(): Error while retriving print templates: {msg.Item2}");
            return new PrintTemplateCollection()
            {
                ErrorMessage = msg.Item2,
                Error = msg.Item1
            };
        }
    }
}
