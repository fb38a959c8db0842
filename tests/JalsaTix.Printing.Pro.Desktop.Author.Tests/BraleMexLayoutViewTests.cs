using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using Ixvetia.Shared.NotificationService;
using NUnit.Framework;

namespace JalsaTix.Printing.Pro.Desktop.Author.Tests
{
    /// <summary>
    /// The galleries' view of the active layout, an A4 page kept in centimetres with the main map frame placed.
    /// </summary>
    [TestFixture]
    public class BraleMexLayoutViewTests
    {
        private BraleMexLayoutView _View;

        [SetUp]
        public void SetUp()
        {
            var layout = new Layout(new CIMPage { Width = 21, Height = 29.7, Units = new LinearUnit("Centimeter", 1033, 0.01) });
            LayoutElementFactory.Instance.CreateMapFrame(layout, new Envelope(1, 1, 20, 28.7)).SetName("WEBMAP_MAP_FRAME");
            _View = new BraleMexLayoutView(new LayoutView(layout), new TestMockNotificationService());
        }

        /// <summary>A placed element greys its gallery item and is not placed twice.</summary>
        [Test]
        public void DoesElementAlreadyExists_PlacedMissingOrNoName_GivesTrueFalseOrNull()
        {
            Assert.That(new[] { _View.DoesElementAlreadyExists("WEBMAP_MAP_FRAME"), _View.DoesElementAlreadyExists("OVERVIEW"), _View.DoesElementAlreadyExists("") },
                Is.EqualTo(new bool?[] { true, false, null }));
        }

        /// <summary>The legend item takes the page size, in millimetres.</summary>
        [Test]
        public void WidthAndHeightInMilimeter_ConvertThePageUnits()
        {
            Assert.That(new[] { _View.WidthInMilimeter, _View.HeightInMilimeter }, Is.EqualTo(new[] { 210, 297 }).Within(1e-9));
        }
    }
}
