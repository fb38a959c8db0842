using System.Collections.Generic;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlDifference.Model
{
    /// <summary>
    /// This action moves an xml element to its new position.
    /// </summary>
    public class MoveElementAction : BaseAction
    {
        /// <summary>
        /// Old Xml element position.
        /// </summary>
        public IXmlElement OldElement { get; set; }

        /// <summary>
        /// New position of Xml element.
        /// </summary>
        public IXmlElement NewElement { get; set; }

        /// <summary>
        /// Formats a little information status message.
        /// </summary>
        public override void UpdateMessage(IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            // Cached after the first call, like the other actions.
            if (!string.IsNullOrEmpty(this.Message))
            {
                return;
            }

            //Get Name of the localized elements.
            string movedElementName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.NewElement,
                GlobalisationSettings.Instance.Language,
                projectLanguage);
            // Parent may be null for a root element; the null is passed on to the name generator.
            string newParentElementName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.NewElement?.Parent,
                GlobalisationSettings.Instance.Language,
                projectLanguage);
            string oldParentElementName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.OldElement?.Parent,
                GlobalisationSettings.Instance.Language,
                projectLanguage);

            this.Message = Constants.MESSAGE_STATUS_MOVE + movedElementName + Constants.MESSAGE_STATUS_FROM +
                           oldParentElementName + Constants.MESSAGE_STATUS_TO_ANOTHER + newParentElementName;
        }

        /// <summary>
        /// Move actions never claim an element, so element matching only finds attribute changes.
        /// </summary>
        internal override bool MatchesElement(IXmlElement element)
        {
            return false;
        }

        /// <summary>
        /// Returns no changed elements.
        /// </summary>
        public override List<IXmlElement> DoActionGetChangedElements(IXmlElement targetElement)
        {
            return new List<IXmlElement>();
        }
    }
}
