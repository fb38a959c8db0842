/*
 * Offers scale bar variants and adds the chosen one to the active layout, bound to the main map
 * frame. For a chosen item it skips names that already exist on the layout. It places a scale bar
 * at the center of a 50 by 20 box in the middle of the layout, linked to the frame named
 * WEBMAP_MAP_FRAME, and names it after the item. The two plain variants are tagged with a custom
 * property recording whether they are short horizontal or long vertical. The custom variant is
 * left untagged.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.Shared.NotificationService;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using MapFrame = ArcGIS.Desktop.Layouts.MapFrame;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class ScaleLineGallery : AuthorGallery<ScaleLineGalleryItem>
    {
        private const string CustomScaleLineName = @"Custom Scale Line";
        private const string ScaleLineName = @"Scale Line";
        private const string ScaleLineRulerName = @"Scale Line Ruler";
        /// <summary>
        /// Key of the custom property that records which plain variant an element is; the two
        /// values follow.
        /// </summary>
        private const string CustomPropertyKey = @"BRIRETOScaleLineType";
        private const string CustomPropertyValueShortHorizontal = "short horizontal scale line";
        private const string CustomPropertyValueLongVertical = "long vertical scale line ruler";

        private const string CustomScaleLineToolTip =
            @"Scale Line configured for a specific scale. Properties set in ArcGIS Pro regarding marks, labels, frequency and further will be respected.";

        private const string ScaleLineToolTip =
            @"Scale line to use with arbitrary scales. Properties set in ArcGIS Pro regarding marks, labels, frequency and further will be ignored";

        private const string ScaleLineRulerToolTip =
            @"Scale line ruler to use with arbitrary scales. Properties set in ArcGIS Pro regarding marks, labels, frequency and further will be ignored";

        private readonly ScaleLineField[] _scaleLineFields;

        public ScaleLineGallery() : this(PrintingAuthorModule.Current.GM.Notification)
        {
        }

        internal ScaleLineGallery(INotificationService notificationService) : base(notificationService)
        {
            // The custom and plain scale line fields share the technical name "ScaleBar", so once
            // either exists on the layout, the existence check blocks the other.
            _scaleLineFields = new[]
            {
                new ScaleLineField(CustomScaleLineName, "ScaleBar", CustomScaleLineToolTip, notificationService),
                new ScaleLineField(ScaleLineName, "ScaleBar", ScaleLineToolTip, notificationService),
                new ScaleLineField(ScaleLineRulerName, "Ruler", ScaleLineRulerToolTip, notificationService)
            };
        }

        protected override void CreateElementOnLayout(ScaleLineGalleryItem item, IBraleMexLayoutView view)
        {
            string elementTechnicalName = item.Name;

            // Unlike the other galleries, there is no empty-name check before this lookup.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, elementTechnicalName))
            {
                Debug($"Element '{elementTechnicalName}' does already exist, so do not create it!");
                return;
            }

            Debug($"Element '{elementTechnicalName}' doesn't exist, so create it!");

            Layout layout = view.Layout;
            ElementPositioner elementPositioner = new ElementPositioner(layout);

            // Only the center of this box is used, because CreateScaleBar takes a point rather
            // than an envelope.
            IElementExtent extent = elementPositioner.CalculateExtentInMiddle(50, 20);

            // Bottom left
            Coordinate2D bottomLeft = new Coordinate2D(extent.XMin, extent.YMin);
            // Top right
            Coordinate2D topRight = new Coordinate2D(extent.XMax, extent.YMax);

            Envelope env = EnvelopeBuilder.CreateEnvelope(bottomLeft, topRight);
            // The "as" cast gives null both when no element has this name and when the element is
            // not a map frame.
            MapFrame mapFrame = layout.FindElement(@"WEBMAP_MAP_FRAME") as MapFrame;

            // A scale bar cannot be created without a map frame to measure, so creation stops here
            // with a warning.
            if (mapFrame == null)
            {
                Warning(@"The given layout does not contain a map frame named 'WEBMAP_MAP_FRAME'!");
                return;
            }

            ScaleBar scaleLineElm =
                LayoutElementFactory.Instance.CreateScaleBar(layout, env.CenterCoordinate, mapFrame);

            scaleLineElm.SetName(item.Name);

            // Matched on display text. The custom scale line falls into the default branch, so it
            // keeps its name but gets no variant property, and a warning is shown.
            switch (item.Text)
            {
                case ScaleLineName:
                    scaleLineElm.SetCustomProperty(CustomPropertyKey, CustomPropertyValueShortHorizontal);
                    break;

                case ScaleLineRulerName:
                    scaleLineElm.SetCustomProperty(CustomPropertyKey, CustomPropertyValueLongVertical);
                    break;

                default:
                    Warning("Called with an unknown scale line element item! It will be ignored!");
                    return;
            }
        }

        /// <summary>
        /// Hands the three fixed scale line fields to the AuthorGallery base.
        /// </summary>
        protected override IEnumerable<AuthorField<ScaleLineGalleryItem>> GetFields()
        {
            return _scaleLineFields;
        }
    }
}
