/*
 * Copies print template data returned by the REST client into the API's model types, splitting a
 * nested error object into an error type and a message.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Mapper
{
    public class PrintMapper
    {
        internal PrintTemplate MapPrintTemplate(PrintTemplateDto m)
        {
            // When m.Error is null, both the code handed to the helper and ErrorMessage become
            // null.
            return new PrintTemplate()
            {
                Error = MapErrorTypeHelper.GetMapErrorTypeFromInteger(m.Error?.ErrorCode),
                ErrorMessage = m.Error?.Error,
                Name = m.Name,
                Warnings = MapWarnings(m.Warnings)
            };
        }

        /// <summary>
        /// A null input yields an empty list rather than null, so callers can read Count directly;
        /// otherwise each warning becomes a new Warning with its three fields copied.
        /// </summary>
        internal List<Warning> MapWarnings(List<WarningDto> warnings)
        {
            if (warnings != null)
            {
                return warnings.Select(w => new Warning()
                {
                    Description = w.Description,
                    Type = w.Type,
                    ElementId = w.ElementId
                }).ToList();
            }

            return new List<Warning>();
        }
    }
}
