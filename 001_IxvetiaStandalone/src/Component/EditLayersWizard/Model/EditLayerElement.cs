/*
 * Holds one layer being set up in the wizard: its ids, the map layer, the mapping element found
 * for it, and the edit layer element and wrapper built for it. The type properties classify the
 * layer object itself, and a WfsLayer counts as a feature type before the standalone-table check
 * is made.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Caliburn.Micro;
    using System.ComponentModel;
    using Ixvetia.ArcGisApi.Model;
    using Ixvetia.Shared.XmlAdapter;

    public class EditLayerElement : Screen
    {
        private string _layerId;
        private string _friendlyLayerId;
        private IXmlElement _mappingXmlElement;
        private BaseLayer _layer;

        public EditLayerElement()
        {
        }

        public string LayerId
        {
            get { return _layerId; }
            set
            {
                _layerId = value;
                NotifyOfPropertyChange("LayerId");
            }
        }

        public string FriendlyLayerId
        {
            get { return _friendlyLayerId; }
            set
            {
                _friendlyLayerId = value;
                NotifyOfPropertyChange("FriendlyLayerId");
            }
        }

        public IXmlElement LayerMappingXmlElement
        {
            get { return _mappingXmlElement; }
            set
            {
                _mappingXmlElement = value;
                NotifyOfPropertyChange("LayerMappingXmlElement");
            }
        }

        public BaseLayer Layer
        {
            get { return _layer; }
            set
            {
                _layer = value;
                NotifyOfPropertyChange("Layer");
            }
        }

        public string LayerTypeName
        {
            get
            {
                if (Layer is WfsLayer)
                {
                    return "Feature-Typ";
                }

                // Needs Layer to be set: a null layer passes the WfsLayer test and then throws
                // here. Example: a non-WFS layer with IsStandaloneTable true yields
                // "Editier-Tabelle".
                return Layer.IsStandaloneTable ? "Editier-Tabelle" : "Editier-Layer";
            }
        }

        /// <summary>
        /// Set without a change notification, as is XmlElementWrapper, so bindings see a new value
        /// only when they read it again.
        /// </summary>
        public IXmlElement ExistingXmlElement { get; internal set; }

        public EditLayerXmlElementWrapper XmlElementWrapper { get; internal set; }

        public bool IsWfsLayer => Layer is WfsLayer;

        /// <summary>
        /// Unlike IsWfsLayer, this throws if Layer is null.
        /// </summary>
        public bool IsTableLayer => Layer.IsStandaloneTable;

        public bool IsLayerMapped => LayerMappingXmlElement != null;

        public bool HasEditLayer => ExistingXmlElement != null;
    }
}
