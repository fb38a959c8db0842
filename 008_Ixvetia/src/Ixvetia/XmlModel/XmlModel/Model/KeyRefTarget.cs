using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XmlModel.Model
{
    /// <summary>
    /// A datahoarder wrapper for the path to the key/keyref connection
    /// </summary>
    public class KeyRefTarget
    {
        /// <summary>
        /// The attribute containing the key/keyref reference ( the actual value the key or the keyref is pointing towards ) 
        /// </summary>
        public IXmlAttribute TargetAttribute { get; set; }

        /// <summary>
        /// The node containing the TargetAttribute
        /// </summary>
        public IXmlElement TargetElement { get; set; }

        /// <summary>
        /// The node the targetattribute is being pointed at ( {@code keyname="whatever"} for example )
        /// </summary>
        public IXmlElement ReferenceElement { get; set; }

        /// <summary>
        /// Constructs a new keyref target instance
        /// </summary>
        /// <param name="refElement">the target node</param>
        /// <param name="nodeHit">the node in the xml document that holds our key/keyref ( see <see cref="TargetElement"/> )</param>
        /// <param name="attributeValue">the actual key/keyref target (see <see cref="TargetAttribute"/>)</param>
        public KeyRefTarget(IXmlElement refElement, IXmlElement nodeHit, IXmlAttribute attributeValue)
        {
            // Plain holder; none of the references are checked, so any of them may be null.
            this.ReferenceElement = refElement;
            this.TargetAttribute = attributeValue;
            this.TargetElement = nodeHit;
        }

        /// <summary>
        /// Path and Tooltip both print the attribute name; either part prints empty when its object
        /// is null.
        /// </summary>
        public override string ToString()
        {
            return $"Name: {TargetElement?.Name},\n" +
                   $"Path: {TargetAttribute?.Name}\n" +
                   $"Tooltip: {TargetAttribute?.Name}";
        }
    }
}
