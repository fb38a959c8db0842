/*
 * Offers attribute table frames as gallery entries and places the chosen one on a layout. The
 * constructor builds two fields, and each maps a display name to a layout element name. The base
 * gallery gets the fields through GetFields. When an item is picked, CreateElementOnLayout checks
 * the item name and skips any element that already exists. It then requires a WEBMAP_MAP_FRAME
 * that holds a feature layer, creates a table frame bound to that layer at a fixed extent, and
 * names the frame after the item.
 */
using System.Collections.Generic;
using System.Linq;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using Ixvetia.Shared.NotificationService;
using ArcGIS.Desktop.Mapping;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    
    internal class AttributeTableGallery : AuthorGallery<AttributeTableGalleryItem>
    {
         #region fields

        private const string VisibleExtentTableFrameName = "Visible Extent";
        private const string VisibleExtentSelectedTableFrameName = "Visible Extent Selected";

        private readonly AttributeTableField[] _attributeTableFields;

        #endregion

        #region ctor

        public AttributeTableGallery() : this(PrintingAuthorModule.Current.GM.Notification)
        {}

        internal AttributeTableGallery(INotificationService notificationService) : base(notificationService)
        {
            // Each field's second argument becomes the item name and later the created frame's
            // name; GetFields returns the fields in this order.
            _attributeTableFields = new[]
                                        {
                                            new AttributeTableField(AttributeTableGallery.VisibleExtentSelectedTableFrameName, "Table_Visible_Extent_Selected", notificationService),
                                            new AttributeTableField(AttributeTableGallery.VisibleExtentTableFrameName, "Table_Visible_Extent", notificationService)
                                        };
        }

        #endregion

        #region overwritten methods

        protected override IEnumerable<AuthorField<AttributeTableGalleryItem>> GetFields()
        {
            return _attributeTableFields;
        }

        protected override void CreateElementOnLayout(AttributeTableGalleryItem item, IBraleMexLayoutView view)
        {
            var positioner = new ElementPositioner(view.Layout);

            string elementName = item.Name;

            IElementExtent extend = positioner.CalculateFixedExtend(3.5, 53.5, 158, 208);

            if (string.IsNullOrEmpty(elementName))
            {
                Warning("Called with an unknown table frame element item! It will be ignored!");
                return;
            }

            // Runs before the map frame checks, so an existing frame is skipped with only a debug
            // message.
            if(AtLeastOneLayoutElementAlreadyExistsInTemplate(view, elementName))
            {
                Debug("Element '" + elementName + "' does already exist, so do not create it!");
                return;
            }

            //Check for map frame

            if (!AtLeastOneLayoutElementAlreadyExistsInTemplate(view, "WEBMAP_MAP_FRAME"))
            {
                Error("In order to create an attribute table element, there needs to be a 'WEBMAP_MAP_FRAME' first!");
                return;
            }

            var mapFrame = view.Layout.FindElement("WEBMAP_MAP_FRAME") as MapFrame;
            // This is null when the found element is not a MapFrame or when the frame's map is
            // null.
            var mapMembers = mapFrame?.Map?.GetLayersAsFlattenedList();

            // Only feature layers count, so a map holding only other layer types is rejected as
            // well.
            if (mapMembers == null || !mapMembers.ToList().OfType<FeatureLayer>().Any())
            {
                Error("In order to create an attribute table element, the 'WEBMAP_MAP_FRAME' must contain atleast one map member!");
                return;
            }
            
            Debug("Element '" + elementName + "' doesn't exist, so create it!");

            // The table is bound to the first feature layer in the flattened list.
            var firstMapMember = mapMembers.ToList().OfType<FeatureLayer>().First();

            var frameEnvelopCoordinateMin = new Coordinate2D(extend.XMin, extend.YMin);
            var frameEnvelopCoordinateMax = new Coordinate2D(extend.XMax, extend.YMax);

            var frameEnvelop = EnvelopeBuilder.CreateEnvelope(frameEnvelopCoordinateMin,
                                                              frameEnvelopCoordinateMax);

            var tableFrame = LayoutElementFactory.Instance.CreateTableFrame(view.Layout, frameEnvelop, mapFrame, firstMapMember);
            // Naming the frame after the item lets both the check above and the field's check find
            // it, so the table is not created twice.
            tableFrame.SetName(elementName);
        }



        #endregion
    }
}
