using System.Collections.Generic;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Service;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.XmlDifference.Model
{
    /// <summary>
    /// An difference action that indicates a node in the old document that has been removed compared to the new one
    /// </summary>
    public class DeleteElementAction : BaseAction
    {
        /// <summary>
        /// The deleted node
        /// </summary>
        public IXmlElement OldElement{ get; set; }

        /// <summary>
        /// The expected parent node
        /// </summary>
        public IXmlElement NewElementParent { get; internal set; }

        public override void UpdateMessage(IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            // The message is built only once; later calls keep the first text even if the language
            // changes.
            if (!string.IsNullOrEmpty(Message)) return;
            var name = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, OldElement,
                GlobalisationSettings.Instance.Language, projectLanguage, true, null);
            Message = "Element was removed: " + name;
        }

        internal override bool MatchesElement(IXmlElement toTestAgainstTarget)
        {
            // Matches only an element with a parent whose distance to the deleted element is
            // exactly 1.
            return toTestAgainstTarget?.Parent != null && new XmlElementDistanceService().GetDistance(this.OldElement, toTestAgainstTarget) == 1;
        }

        public override List<IXmlElement> DoActionGetChangedElements(IXmlElement targetElement)
        {
            // The parent is read before removal, since afterwards it can no longer be found
            // through the element.
            var parent = targetElement.Parent;
            targetElement.RemoveFromParent(false);
            return new List<IXmlElement> { parent };
        }
    }
}
