/*
 * Holds one distinct value, its value before the last accepted edit, and the XML attributes that
 * carry it, for use in a bindable screen.
 */
using System.Collections.Generic;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.UrlPathReplacement.Model
{
    public class ReplacementItem : GlobalisedScreen
    {
        public ReplacementItem(string value, List<IXmlAttribute> attributes)
        {
            Value = value;
            // Starting equal to Value means an unedited item compares as unchanged.
            LastValue = value;
            Attributes = attributes;
        }

        public string Value { get; set; }
        public string LastValue { get; set; }
        public List<IXmlAttribute> Attributes { get; set; }

        public void Update()
        {
            NotifyOfPropertyChange(() => Value);
        }
    }
}
