/*
 * Wraps one input-field XML element for the wizard. The enabled flag attaches the element to the
 * parent element or detaches it. Each listed attribute is exposed as a view model that the wizard
 * service returns at construction. The view models are looked up by attribute name, and
 * ToSummaryString reads their effective values through GetValue to build a one-line description.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Caliburn.Micro;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.EditLayersWizard.Service;
    using Ixvetia.Standalone.Component.ProjectConfiguration;

    public class EditLayerInputFieldWrapper : Screen
    {
        private bool _isEnabled;
        private readonly IXmlElement _parentElement;
        private readonly IXmlElement _xmlElement;
        /// <summary>
        /// Keyed by each view model's AttributeName; ToDictionary throws if two view models share a
        /// name.
        /// </summary>
        private Dictionary<string, IAttributeContainerViewModel> _attributes;

        public EditLayerInputFieldWrapper(IXmlElement xmlElement, IXmlElement parentElement, EditLayersWizardService service)
        {
            _xmlElement = xmlElement;
            _parentElement = parentElement;
            // AttributeNames is the request list, so every attribute property below depends on the
            // service returning a view model whose AttributeName matches. A missing one makes that
            // property throw KeyNotFoundException.
            _attributes = service.GetAttributeAndResourceViewModels(xmlElement, AttributeNames.ToList()).ToDictionary(x => x.AttributeName);
        }

        public IXmlElement XmlElement => _xmlElement;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                // An unchanged value has already returned above, and the containment checks avoid
                // a duplicate add or the removal of an absent child.
                _isEnabled = value;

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

        public string Inputfield => _xmlElement.GetAttribute("inputfield");

        #region Attributes

        public IAttributeContainerViewModel Alias => _attributes["inputfieldalias"];

        public IAttributeContainerViewModel FieldType => _attributes["selfieldtype"];

        public IAttributeContainerViewModel Mandatory => _attributes["mandatory"];

        public IAttributeContainerViewModel DefaultValue => _attributes["default_value"];

        public IAttributeContainerViewModel ShowField => _attributes["show_field"];

        public IAttributeContainerViewModel HierarchicalPos => _attributes["hierarchical_pos"];

        public IAttributeContainerViewModel ListValues => _attributes["listvalues"];

        public IAttributeContainerViewModel SortMode => _attributes["sortmode"];

        public IAttributeContainerViewModel ValidationType => _attributes["validation_type"];

        public IAttributeContainerViewModel Format => _attributes["format"];

        public IAttributeContainerViewModel DefaultValuePrevious => _attributes["default_value_previous"];

        #endregion

        /// <summary>
        /// Fixes both the names requested from the service and the order in which ToSummaryString
        /// lists values.
        /// </summary>
        public static readonly string[] AttributeNames = new[] {
            "inputfieldalias",
            "selfieldtype",
            "mandatory",
            "default_value",
            "show_field",
            "hierarchical_pos",
            "listvalues",
            "sortmode",
            "validation_type",
            "format",
            "default_value_previous"
        };

        /// <summary>
        /// Walks AttributeNames in order and keeps the view models whose effective value is neither
        /// null nor empty. It joins them as Name:"value" with ", ". For example, if only two values
        /// are set, "Text" and then "true", the result is A:"Text", B:"true", where A and B are
        /// those view models' Name values.
        /// </summary>
        public string ToSummaryString()
        {
            return string.Join(", ", AttributeNames.Select(x => _attributes[x])
              .Where(x => !string.IsNullOrEmpty(GetValue(x)))
              .Select(x => x.Name + ":\"" + GetValue(x) + "\""));
        }

        /// <summary>
        /// An attribute view model flagged IsDefault reports its DefaultValue, otherwise its Value.
        /// A resource view model reports its Value. Any other type yields null, which
        /// ToSummaryString skips.
        /// </summary>
        public string GetValue(IAttributeContainerViewModel vm)
        {
            var attribute = vm as AttributeNodeViewModel;
            var resource = vm as ResourceNodeViewModel;

            if (attribute != null)
            {
                return attribute.IsDefault ? attribute.DefaultValue : attribute.Value;
            }
            else if (resource != null)
            {
                return resource.Value;
            }

            return null;
        }
    }
}
