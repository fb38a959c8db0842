/*
 * Result containers for print templates, where each template and the whole collection carry an
 * optional error type, an error message and warnings, and the collection also holds the template
 * list.
 */
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    public class PrintTemplate
    {
        public MapErrorType? Error { get; set; }

        public string ErrorMessage { get; set; }

        public string Name { get; set; }

        public List<Warning> Warnings { get; set; }
    }

    public class PrintTemplateCollection
    {
        public MapErrorType? Error { get; set; }

        public string ErrorMessage { get; set; }

        public List<PrintTemplate> PrintTemplates { get; set; }

        public List<Warning> Warnings { get; set; }
    }
}
