/*
 * Offers picture-type layout items such as a north arrow, logos, a coordinate marker, a ruler, a
 * scalebar and a legend, and adds the chosen one to the active layout. GetFields hands the fixed
 * field list to the AuthorGallery base. CreateElementOnLayout turns a chosen item into a picture
 * element. It rejects items without a technical name and skips names already on the layout. It
 * then computes an envelope centered on the layout from the item's width and height, creates an
 * empty picture element there, names it and gives it a dashed dark gray border.
 */
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using ArcGIS.Desktop.Mapping;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.Shared.NotificationService;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using EnvelopeBuilder = ArcGIS.Core.Geometry.EnvelopeBuilder;
using PictureGraphicElement = ArcGIS.Desktop.Layouts.GraphicElement;
using Size = System.Windows.Size;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class LogoGallery : AuthorGallery<LogoGalleryItem>
    {
        /// <summary>
        /// Fixed list built once per gallery instance; the legend entry is the only one created
        /// without a size.
        /// </summary>
        private readonly IEnumerable<LogoField> _logoFields;

        /// <summary>
        /// The parameterless constructor takes the module's global notification service; the
        /// internal one lets another service be passed in.
        /// </summary>
        public LogoGallery() : this(PrintingAuthorModule.Current.GM.Notification)
        { }

        internal LogoGallery(INotificationService notificationService) : base(notificationService)
        {
            _logoFields = new[]
            {
                new LogoField(@"North Arrow", @"NorthArrow", @"northarrow", new Size(12, 12), notificationService),
                new LogoField(@"Logo (Company)", @"CompanyLogo", @"company_logo", new Size(60, 30), notificationService),
                new LogoField(@"Logo (Community)", @"CommunityLogo", @"community_logo", new Size(60, 30), notificationService),
                new LogoField(@"Coordinate Marker", @"CoordinateMarker", @"syn_coord_marker", new Size(18, 24), notificationService),
                new LogoField(@"Ruler", @"Ruler", @"syn_scalebar", new Size(20, 270), notificationService),
                new LogoField(@"Scalebar (Web Mercator)", @"ScaleBar", @"syn_client_scalebar", new Size(60, 30), notificationService),
                new LogoField(@"Legend", @"Legend", @"syn_legend", notificationService)
            };
        }

        protected override void CreateElementOnLayout(LogoGalleryItem item, IBraleMexLayoutView view)
        {
            string elementTechnicalName = item.Name;

            // Without a technical name the element could not be found again later, so nothing is
            // created.
            if (string.IsNullOrEmpty(elementTechnicalName))
            {
                Debug($"Element '{item.Caption}' has no technical name!");
                return;
            }

            // Keeps names unique on the layout: an item whose name is already there is not created
            // again.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, elementTechnicalName))
            {
                Debug($"Element '{elementTechnicalName}' does already exist, so do not create it!");
                return;
            }

            Layout layout = view.Layout;
            if (!TryGetEnvelope(item, view,elementTechnicalName, out Envelope env)) return;

            // The picture element is created with an empty source, so it starts as a framed
            // placeholder box at the envelope.
            PictureGraphicElement picElm = LayoutElementFactory.Instance.CreatePictureGraphicElement(layout, env, string.Empty);
            // Naming the element lets later existence checks find it and block duplicates.
            SetElementName(picElm, elementTechnicalName);
            FrameElement(picElm);
        }

        private bool TryGetEnvelope(LogoGalleryItem item, IBraleMexLayoutView activeLayoutView, string elementTechnicalName, out ArcGIS.Core.Geometry.Envelope env)
        {
            IElementExtent extent;

            // A null extent from the positioner is reported as an unknown item and stops creation.
            if (!TryGetElementExtend(item, activeLayoutView, out extent))
            {
                Warning("Called with an unknown logo item! It will be ignored!");
                env = null;
                return false;
            }

            Debug($"Element '{elementTechnicalName}' doesn't exist, so create it!");

            //Bottom left
            Coordinate2D bottomLeft = new Coordinate2D(extent.XMin, extent.YMin);
            //Top right
            Coordinate2D topRight = new Coordinate2D(extent.XMax, extent.YMax);

            env = EnvelopeBuilder.CreateEnvelope(bottomLeft, topRight);

            return true;
        }

        /// <summary>
        /// Centers a box of item.Width by item.Height on the layout; the result is null-checked
        /// because the positioner may return null.
        /// </summary>
        private static bool TryGetElementExtend(LogoGalleryItem item, IBraleMexLayoutView view, out IElementExtent extent)
        {
            ElementPositioner elementPositioner = new ElementPositioner(view.Layout);

            extent =elementPositioner.CalculateExtentInMiddle(item.Width, item.Height);
            return extent != null;
        }

        private static void FrameElement(PictureGraphicElement picElm)
        {
            // Add dark gray frame
            CIMGraphic graphic = picElm.Graphic;

            // Only picture graphics get the 1-point dark gray dash-dot border; any other graphic
            // is written back unchanged.
            if (graphic is CIMPictureGraphic pictureGraphic)
                pictureGraphic.Frame.BorderSymbol = new CIMSymbolReference
                {
                    Symbol = SymbolFactory.Instance.ConstructLineSymbol(ColorFactory.Instance.CreateColor(System.Windows.Media.Colors.DarkGray), 1, SimpleLineStyle.DashDot)
                };

            // Writes the changed graphic back to the element so the new border takes effect.
            picElm.SetGraphic(graphic);
        }

        protected override IEnumerable<AuthorField<LogoGalleryItem>> GetFields()
        {
            return _logoFields;
        }


    }
}
