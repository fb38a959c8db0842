using ESRI.ArcGIS.Display;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>An ArcMap layer's selection symbol as strings for the clients (SymbolMapperService).</summary>
    [TestFixture]
    public class SymbolMapperServiceTest
    {
        private static IRgbColor Rgb(int red, int green, int blue) =>
            Mock.Of<IRgbColor>(c => c.Red == red && c.Green == green && c.Blue == blue);

        /// <summary>A fill symbol gives its fill colour, its outline colour and then the outline width.</summary>
        [Test]
        public void GetSymbolStrings_FillSymbol_GivesFillColourOutlineColourAndWidth()
        {
            var symbol = new Mock<ISymbol>();
            var outline = Mock.Of<ILineSymbol>(l => l.Width == 2 && l.Color == Rgb(0, 0, 255));
            symbol.As<IFillSymbol>().Setup(f => f.Color).Returns(Rgb(0, 255, 255));
            symbol.As<IFillSymbol>().Setup(f => f.Outline).Returns(outline);

            Assert.AreEqual(new[] { "0,255,255", "0,0,255", "2" }, new SymbolMapperService().GetSymbolStrings(symbol.Object));
        }
    }
}
