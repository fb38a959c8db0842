/*
 * Wraps one XML element that describes an edit action, so a view can toggle it, rename it and mark
 * it as the default. The caller supplies the attribute names and the fallback default. Enabling
 * attaches the element to the parent element and disabling detaches it, so after each toggle the
 * parent's children match the enabled state. Each change raises a property notification through
 * the Caliburn.Micro Screen base.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Caliburn.Micro;
    using Ixvetia.ArcGisApi.Model;
    using Ixvetia.Shared.XmlAdapter;

    public class EditActionWrapper : Screen
    {
        private readonly IXmlElement _xmlElement;
        private readonly string _actionAttributeName;
        private readonly string _isDefaultAttributeName;
        private readonly bool _isDefaultDefaultValue;
        /// <summary>
        /// Starts false whatever the parent already holds; only the IsEnabled setter changes it.
        /// </summary>
        private bool _isEnabled;

        private IXmlElement _parentElement;

        public EditActionWrapper(IXmlElement xmlElement, IXmlElement parentElement, string actionAttributeName, string isDefaultAttributeName, bool isDefaultDefaultValue)
        {
            _xmlElement = xmlElement;
            _parentElement = parentElement;
            _actionAttributeName = actionAttributeName;
            _isDefaultAttributeName = isDefaultAttributeName;
            _isDefaultDefaultValue = isDefaultDefaultValue;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Assigning the current value returns here, so the XML is not touched and no
                // notification is raised.
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;

                if (!_isEnabled)
                {
                    // Cleared before the element is detached, so the element carries a false
                    // default flag if it is attached again later.
                    IsDefaultAction = false;

                    // The containment checks here and below keep the element from being added
                    // twice or removed when it is absent.
                    if (_parentElement.IsContainsChild(_xmlElement))
                    {
                        _parentElement.RemoveChild(_xmlElement);
                    }
                }
                else
                {
                    if (!_parentElement.IsContainsChild(_xmlElement))
                    {
                        _parentElement.AddChildElement(_xmlElement, -1);
                    }
                }

                NotifyOfPropertyChange("IsEnabled");
            }
        }

        public string ActionName
        {
            get { return _xmlElement.GetAttribute(_actionAttributeName); }
            set
            {
                _xmlElement.SetAttribute(_actionAttributeName, value);
                NotifyOfPropertyChange("ActionName");
            }
        }

        public bool IsDefaultAction
        {
            get
            {
                var defaultValue = _xmlElement.GetBoolAttribute(_isDefaultAttributeName);

                // A null from GetBoolAttribute means the element has no usable flag, so the
                // constructor's fallback applies; e.g. with a fallback of true and no attribute,
                // the action reads as default.
                if (defaultValue == null)
                {
                    return _isDefaultDefaultValue;
                }

                return defaultValue.Value;
            }
            set
            {
                // Writes the flag whether or not the action is enabled.
                _xmlElement.SetAttribute(_isDefaultAttributeName, value);
                NotifyOfPropertyChange("IsDefaultAction");
            }
        }
    }
}
