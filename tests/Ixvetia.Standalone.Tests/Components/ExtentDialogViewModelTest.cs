using Ixvetia.Standalone.Component.ExtentDialog;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the extent dialog takes the four coordinates as text and hands them back as numbers.
    /// </summary>
    [TestFixture]
    public class ExtentDialogViewModelTest
    {
        [Test]
        public void TypedCoordinatesComeBackInExtentOrderAndTextThatIsNoNumberKeepsTheLastValue()
        {
            var dialog = new ExtentDialogViewModel { MinX = "10", MaxX = "30", MinY = "20", MaxY = "40" };

            dialog.MinX = "not a number";

            Assert.That(dialog.GetExtent(), Is.EqualTo(new double[] { 10, 30, 20, 40 }));
            Assert.That(dialog.MinX, Is.EqualTo("10"));
        }
    }
}
