/*
 * Holds a print element's caption and field text, each as a string dictionary, plus the technical
 * names of caption and field.
 */
using System.Collections.Generic;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class PrintGenericElement
    {
        public Dictionary<string, string> TextElementCaption { get; set; }

        public Dictionary<string, string> TextElementField { get; set; }

        public string TechnicalNameCaption { get; set; }

        public string TechnicalNameField { get; set; }
    }
}
