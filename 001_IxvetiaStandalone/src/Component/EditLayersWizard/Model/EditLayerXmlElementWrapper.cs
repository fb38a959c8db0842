/*
 * Holds the edit layer XML element built for a layer so that pages can bind to it; the derived
 * class adds no members and only provides a distinct type.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Caliburn.Micro;
    using Ixvetia.Shared.XmlAdapter;

    public class EditLayerXmlElementWrapper : Screen
    {
        private IXmlElement _xmlElement;
        public EditLayerXmlElementWrapper(IXmlElement xmlElement)
        {
            _xmlElement = xmlElement;
        }

        public IXmlElement XmlElement => _xmlElement;
    }

    public class LayerEditLayerXmlElementWrapper : EditLayerXmlElementWrapper
    {
        public LayerEditLayerXmlElementWrapper(IXmlElement xmlElement) : base(xmlElement)
        {
        }
    }
}
