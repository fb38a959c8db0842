/*
 * A candidate project-configuration layer offered to a mapping row. It carries flags for its kind
 * and for whether it is newly created, and a display name derived from its identifier, which
 * ToString also returns.
 */
namespace Ixvetia.Standalone.Component.LayerTableMapping.Model
{
    public class PossibleProjectConfigurationLayer
    {
        public string DisplayName
        {
            get
            {
                var layerIdentifierPart = Ixvetia.XmlModel.Bralemex.BralemexSchema.LayerIdentifierToDisplayName(LayerIdentifier);
                if (IsNewCreated)
                {
                    // Newly created layers show a localised marker in parentheses after the name.
                    return $"{layerIdentifierPart} ({Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_NEW_LAYER")})";
                }
                else
                {
                    return layerIdentifierPart;
                }
            }
        }
        public string LayerIdentifier { get; set; }
        public bool IsRootLayer =>  LayerTableMappingRow.IsRootLayerByLayerIdentifier(LayerIdentifier);
        /// <summary>
        /// True whenever the display name differs from the raw identifier. That always holds for
        /// newly created layers because of the added marker.
        /// </summary>
        public bool IsNewLayerNotMappedYet => !string.Equals(DisplayName, LayerIdentifier);
        public bool IsNewCreated { get; set; }
        public bool IsGroupLayer { get; set; }
        public bool IsAnnotationLayer { get; set; }
        public bool IsFeatureLayer { get; internal set; }
        public string ServiceId { get; set; }

        /// <summary>
        /// Controls that render items through ToString show the display name.
        /// </summary>
        public override string ToString() => DisplayName;
	}
}
