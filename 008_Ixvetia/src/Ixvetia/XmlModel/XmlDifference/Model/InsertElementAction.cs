using System.Collections.Generic;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlDifference.Model
{
    /// <summary>
    /// This action inserts an Xml element into Xml document.
    /// </summary>
    public class InsertElementAction : BaseAction
    {
        #region Properties
        /// <summary>
        /// Xml element which needs to be inserted.
        /// </summary>
        public IXmlElement Element { get; set; }

        /// <summary>
        /// Parent of xml element.
        /// </summary>
        public IXmlElement Parent { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Formats a little information status message.
        /// </summary>
        public override void UpdateMessage(IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            // The message is built once and later calls return early.
            if (!string.IsNullOrEmpty(this.Message))
            {
                return;
            }

            //Get Name of the localized objects.
            string xmlElementName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.Element,
                GlobalisationSettings.Instance.Language,
                projectLanguage);
            string parentName = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, this.Parent,
                GlobalisationSettings.Instance.Language,
                projectLanguage);

            // Message is element name, insert separator, then parent name.
            this.Message = xmlElementName + Constants.MESSAGE_STATUS_INSERT + parentName;
        }

        /// <summary>
        /// Insert actions never match an element, so lookups by element skip them.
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
        #endregion
    }
}
