using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.XmlModel.XmlDifference.Model
{
    /// <summary>
    /// This is an action, which changes a attribute. 
    /// </summary>
    public class ChangeElementAction : BaseAction
    {
        #region Properties
        /// <summary>
        /// Xml Element which changes its attribute.
        /// </summary>
        public IXmlElement Element { get; set; }

        /// <summary>
        /// Attribute which changes.
        /// </summary>
        public string Attribute { get; set; }

        /// <summary>
        /// Attribute with old value.
        /// </summary>
        public string OldValue { get; set; }

        /// <summary>
        /// Attribute with new value.
        /// </summary>
        public string NewValue { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Formats a little information status message.
        /// </summary>
        public override void UpdateMessage(IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            // The message is built once and cached; later calls keep the first text even if the
            // project language changes.
            if (!string.IsNullOrEmpty(this.Message))
            {
                return;
            }

            // FirstOrDefault yields null when the schema has no attribute of this name; the hide
            // check below then treats it as not hidden and the message uses the plain name.
            AttributeNodeBase attributeNodeBase = projectConfiguration.XsdModel.GetSchemaElementFromNode(this.Element)
                .Attributes.FirstOrDefault(x => this.IsAttribute(x));

            //Check if attribute is to hide.
            this.IsHidden = this.CheckIfIsHiden(attributeNodeBase);

            //Get Name of the localized object.
            string objectName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.Element,
                GlobalisationSettings.Instance.Language,
                projectLanguage);

            string attributeName = attributeNodeBase == null ? this.Attribute : projectConfiguration.BralemexSchema.GetAttributeName(attributeNodeBase,
                GlobalisationSettings.Instance.Language);
            // Message shape is object name, underscore, attribute name, then old value and new
            // value joined by the status separators; a null OldValue adds nothing.
            this.Message = objectName + "_" + attributeName + Constants.MESSAGE_STATUS_VALUE_SEPERATOR + this.OldValue +
                           Constants.MESSAGE_STATUS_TO + this.NewValue;
        }

        /// <summary>
        /// Checks if Xml element is to hide.
        /// </summary>
        private bool CheckIfIsHiden(AttributeNodeBase attributeNodeBase)
        {
            if (attributeNodeBase == null)
            {
                return false;
            }

            // An attribute that only appears with its schema default is not a real change, so it
            // is hidden.
            bool checkDefaultValue = string.Equals(attributeNodeBase.GetDefaultValue(), this.NewValue)
                                     && string.IsNullOrEmpty(this.OldValue);
            bool resourceRefLocale =
                string.Equals(attributeNodeBase.GetName(), BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE);
            bool attributeLic = string.Equals(attributeNodeBase.GetName(), BralemexSchemaConstants.ATTRIBUTE_LIC);

            return checkDefaultValue || resourceRefLocale || attributeLic;
        }

        internal override bool MatchesElement(IXmlElement element)
        {
            return element.Equals(this.Element);
        }

        #endregion
        /// <summary>
        /// Returns the changed elemenent after an action.
        /// </summary>
        /// <returns>Changed elemenent.</returns>
        public override List<IXmlElement> DoActionGetChangedElements(IXmlElement targetElement)
        {
            // The target receives the new value before the changed elements are collected.
            targetElement.SetAttribute(this.Attribute, this.NewValue, false);

            // For a search resource the grandparent is reported as changed instead of the element
            // itself; it can be null if the element sits near the root.
            if (string.Equals(targetElement.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
            {
                return new List<IXmlElement> {targetElement?.Parent?.Parent};
            }

            return new List<IXmlElement> { targetElement };
        }


        /// <summary>
        /// Matches a schema attribute to this action by exact, case-sensitive name.
        /// </summary>
        private bool IsAttribute(AttributeNodeBase attributeNodeBase)
        {
            return string.Equals(attributeNodeBase.GetName(), this.Attribute);
        }
    }
}
