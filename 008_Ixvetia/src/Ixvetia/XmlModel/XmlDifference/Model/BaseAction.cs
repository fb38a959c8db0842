using System.Collections.Generic;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlDifference.Model
{
    /// <summary>
    /// An difference action between two xml documents
    /// </summary>
    public abstract class BaseAction
    {

        /// <summary>
        /// Starts empty; subclasses fill it lazily in UpdateMessage.
        /// </summary>
        private string _message = string.Empty;

        private bool _isHidden = false;

        /// <summary>
        /// Gets or sets the message of this action
        /// </summary>
        public string Message
        {
            get { return this._message; }
            protected set
            {
                this._message = value;
            }
        }

        /// <summary>
        /// Gets or sets if this action is hidden
        /// </summary>
        public virtual bool IsHidden
        {
            get { return this._isHidden; }
            set
            {
                this._isHidden = value;
            }
        }

        /// <summary>
        /// Builds the display text for this action in the given project language.
        /// </summary>
        public abstract void UpdateMessage(IProjectConfiguration projectConfiguration, string projectLanguage);
        /// <summary>
        /// Applies the action to the target element and returns the elements it changed.
        /// </summary>
        public abstract List<IXmlElement> DoActionGetChangedElements(IXmlElement targetElement);

        /// <summary>
        /// Determines if an element is "matching" another element.
        /// </summary>
        internal abstract bool MatchesElement(IXmlElement toTestAgainstTarget);
    }
}
