/*
 * Offers two map frames, a main map and an overview map, and adds the chosen one to the active
 * layout. CreateElementOnLayout picks a technical name and extent from the item's display text.
 * The main map fills the layout less a margin of 10, and the overview is a 50 by 50 box in the
 * middle. Any other text leaves the name empty and is rejected with a warning. An existing name is
 * not created again; otherwise a map frame is created over the extent and named.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using MapFrame = ArcGIS.Desktop.Layouts.MapFrame;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.Shared.NotificationService;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class MapFrameGallery : AuthorGallery<MapFrameGalleryItem>
    {  private const string OverviewMapName = "Overview Map";
        private const string MainMapName = "Main Map";
         private readonly MapFrameField[] _mapFrameFields;

        public MapFrameGallery() : this(PrintingAuthorModule.Current.GM.Notification)
        { }

        internal MapFrameGallery(INotificationService notificationService) : base(notificationService)
        {
            _mapFrameFields = new[]
            {
                new MapFrameField(MainMapName, @"WEBMAP_MAP_FRAME", @"MapFrame-Main", notificationService),
                new MapFrameField(OverviewMapName, @"OVERVIEW", @"MapFrame-Overview", notificationService)
            };
        }

        protected override void CreateElementOnLayout(MapFrameGalleryItem item, IBraleMexLayoutView view)
        {
            ElementPositioner elementPositioner = new ElementPositioner(view.Layout);

            string elementTechnicalName;
            IElementExtent extent;
            // The choice is made on the display text, not on the technical name.
            switch (item.Text)
            {
                case MainMapName:
                    {
                        elementTechnicalName = item.Name;
                        extent = elementPositioner.CalculateExtentFilled(10);

                        break;
                    }

                case OverviewMapName:
                    {
                        elementTechnicalName = item.Name;
                        extent = elementPositioner.CalculateExtentInMiddle(50, 50);

                        break;
                    }

                default:
                    {
                        elementTechnicalName = "";
                        extent = elementPositioner.CalculateFixedExtend(3.5, 53.5, 158, 208);
                        break;
                    }
            }
            

            // The default branch leaves the name empty, so an unrecognized item ends here with a
            // warning.
            if (string.IsNullOrEmpty(elementTechnicalName))
            {
                Warning("Called with an unknown map element item! It will be ignored!");
                return;
            }

            // Prevents a second frame with the same name on the layout.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, elementTechnicalName))
            {
                Debug($"Element '{elementTechnicalName}' does already exist, so do not create it!");
                return;
            }


            Debug($"Element '{elementTechnicalName}' doesn't exist, so create it!");

            // Bottom left
            Coordinate2D bottomLeft = new Coordinate2D(extent.XMin, extent.YMin);
            // Top right
            Coordinate2D topRight = new Coordinate2D(extent.XMax, extent.YMax);

            ArcGIS.Core.Geometry.Envelope env = ArcGIS.Core.Geometry.EnvelopeBuilder.CreateEnvelope(bottomLeft, topRight);

            MapFrame mapFrameElm = LayoutElementFactory.Instance.CreateMapFrame(view.Layout, env);
            // Naming the frame lets existence checks find it; ScaleLineGallery looks up a frame
            // named WEBMAP_MAP_FRAME, the value given to the main field.
            mapFrameElm.SetName(elementTechnicalName);
        }

        protected override IEnumerable<AuthorField<MapFrameGalleryItem>> GetFields()
        {
            return _mapFrameFields;
        }
    }
}
