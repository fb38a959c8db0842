/*
 * Wraps one snap-layer XML element under an edit layer's parent element. Enabling attaches the
 * element to the parent and disabling detaches it. The default snap layer is recorded on the
 * parent by id. Only the line-snap attribute is exposed as a view model from the wizard service,
 * and the layer name is a display value passed in by the caller.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Caliburn.Micro;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.EditLayersWizard.Service;
    using Ixvetia.Standalone.Component.ProjectConfiguration;

    public class EditLayerSnapLayerWrapper : Screen
    {
        private readonly IXmlElement _xmlElement;
        private readonly IXmlElement _parentElement;
        private readonly string _layerName;
        private bool _isEnabled;
        private Dictionary<string, IAttributeContainerViewModel> _attributes;

        public EditLayerSnapLayerWrapper(IXmlElement xmlElement, IXmlElement parentElement, string layerName, EditLayersWizardService service)
        {
            _xmlElement = xmlElement;
            _parentElement = parentElement;

            _layerName = layerName;
            // Requests only "enable_line_snap", so EnableLineSnap relies on the service returning
            // a view model with that AttributeName.
            _attributes = service.GetAttributeAndResourceViewModels(xmlElement, new[] { "enable_line_snap" }.ToList()).ToDictionary(x => x.AttributeName);
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;

                // Same pattern as the input-field wrapper: the containment checks prevent a
                // duplicate attach or the removal of an absent child.
                if (value)
                {
                    if (!_parentElement.IsContainsChild(_xmlElement))
                    {
                        _parentElement.AddChildElement(_xmlElement, -1);
                    }
                }
                else
                {
                    if (_parentElement.IsContainsChild(_xmlElement))
                    {
                        _parentElement.RemoveChild(_xmlElement);
                    }
                }

                NotifyOfPropertyChange("IsEnabled");
            }
        }

        public bool IsDefault
        {
            // True when the parent's ref_snaplayer equals this element's id_snaplayer. The parent
            // holds a single reference, so setting one wrapper as default makes every sibling with
            // a different id read false.
            get { return _parentElement.GetAttribute("ref_snaplayer") == _xmlElement.GetAttribute("id_snaplayer"); }
            set
            {
                // Assigning false does nothing; the default changes only when a snap layer is set
                // to true. No change notification is raised here.
                if (value)
                {
                    _parentElement.SetAttribute("ref_snaplayer", _xmlElement.GetAttribute("id_snaplayer"));
                }
            }
        }

        public string LayerName => _layerName;

        #region Attributes

        public IAttributeContainerViewModel EnableLineSnap => _attributes["enable_line_snap"];

        #endregion
    }
}
