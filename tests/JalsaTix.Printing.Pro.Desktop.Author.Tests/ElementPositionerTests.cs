using System.Runtime.Serialization;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using NUnit.Framework;

namespace JalsaTix.Printing.Pro.Desktop.Author.Tests
{
    /// <summary>
    /// Where the galleries put their elements on an A4 portrait page kept in inches (210 x 297 mm).
    /// </summary>
    [TestFixture]
    public class ElementPositionerTests
    {
        private const double MmPerInch = 25.4;
        private ElementPositioner _Positioner;

        [SetUp]
        public void SetUp()
        {
            var page = new CIMPage { Width = 210 / MmPerInch, Height = 297 / MmPerInch, Units = LinearUnit.Inches };
            _Positioner = new ElementPositioner(page, NewGlobalMethods());
        }

        /// <summary>
        /// The add-in's positioner. Its constructor creates the toast service from the WPF Application, which Mono lacks,
        /// so it is made without its constructor and given the recording notification service instead.
        /// </summary>
        private static GlobalMethods NewGlobalMethods()
        {
            var globalMethods = (GlobalMethods)FormatterServices.GetUninitializedObject(typeof(GlobalMethods));
            globalMethods.Notification = new TestMockNotificationService();
            return globalMethods;
        }

        private static double[] InMm(IElementExtent extent) => new[] { extent.XMin * MmPerInch, extent.XMax * MmPerInch, extent.YMin * MmPerInch, extent.YMax * MmPerInch };

        [Test]
        public void CalculateExtentFilled_MainMap_FillsThePageInsideTheBuffer()
        {
            Assert.That(InMm(_Positioner.CalculateExtentFilled(10)), Is.EqualTo(new[] { 10, 200, 10, 287 }).Within(1e-9));
        }

        [Test]
        public void CalculateExtentInMiddle_OverviewMap_IsCentredOnThePage()
        {
            Assert.That(InMm(_Positioner.CalculateExtentInMiddle(50, 50)), Is.EqualTo(new[] { 80, 130, 123.5, 173.5 }).Within(1e-9));
        }

        [Test]
        public void CalculateFixedExtend_AttributeTable_ConvertsMillimetresToPageUnits()
        {
            Assert.That(InMm(_Positioner.CalculateFixedExtend(3.5, 53.5, 158, 208)), Is.EqualTo(new[] { 3.5, 53.5, 158, 208 }).Within(1e-9));
        }

        [Test]
        public void CalculatePositionForCaptionAndValue_FunctionField_StackCaptionAboveValueAtTheCentre()
        {
            var caption = _Positioner.CalculatePositionForCaption();
            var value = _Positioner.CalculatePositionForValue();

            // default text box 30 x 6.4 mm: left edge 15 mm left of the centre, caption half a box above, value half below
            Assert.That(new[] { caption.PosX * MmPerInch, caption.PosY * MmPerInch }, Is.EqualTo(new[] { 90, 151.7 }).Within(1e-9));
            Assert.That(new[] { value.PosX * MmPerInch, value.PosY * MmPerInch }, Is.EqualTo(new[] { 90, 145.3 }).Within(1e-9));
        }

        [Test]
        public void DetermineExtentInMiddle_InvalidSize_GivesNoExtent()
        {
            Assert.That(NewGlobalMethods().DetermineExtentInMiddle(double.NaN, 297, 50, 50), Is.Null);
        }
    }
}
