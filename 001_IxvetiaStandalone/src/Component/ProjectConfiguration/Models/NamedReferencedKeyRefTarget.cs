/*
 * Pairs a KeyRefTarget's reference element, target element and target attribute with a display
 * name. Its ref id is read live from the target attribute's current value, so it always reflects
 * later edits to that attribute.
 */
using System;
using Ixvetia.Shared.Helper.BubbleScrollEventExtension;
using Ixvetia.XmlModel.XmlModel.Model;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class NamedReferencedKeyRefTarget : KeyRefTarget, IBubbleScrollEventOverwriter
    {
        /// <summary>
        /// Name of the ReferencedElement
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// refId held by the TargetAttribute
        /// </summary>
        public string RefID => TargetAttribute?.Value;

        /// <summary>
        /// True only when a ref id exists and the reference element's named attribute holds exactly
        /// that text (ordinal, case-sensitive). For example, RefID "7" with attribute "7" gives
        /// true, while an empty RefID always gives false.
        /// </summary>
        public bool IsSelectedKeyRefTarget(string attributeName)
        {
            return !string.IsNullOrEmpty(RefID) && string.Equals(ReferenceElement.GetAttribute(attributeName), RefID);
        }

        /// <summary>
        /// A null source is tolerated, and the base then receives null for all three parts.
        /// </summary>
        public NamedReferencedKeyRefTarget(string name, KeyRefTarget t) : base(t?.ReferenceElement, t?.TargetElement, t?.TargetAttribute)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }

    }
}
