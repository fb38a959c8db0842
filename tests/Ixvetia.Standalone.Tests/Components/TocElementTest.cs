using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService.Model;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Taking the table of contents from a service: a layer is named by the last part of its path, and a group that is
    /// not taken hides its children.
    /// </summary>
    [TestFixture]
    public class TocElementTest
    {
        [Test]
        public void AGroupThatIsNotTakenHidesItsChildren()
        {
            var group = new TocElement("Water//Pipes", true, true, "1", true, true, false);
            var layer = new TocElement("Water//Pipes//Valves", false, false, "2", null, false, false);
            group.AddChildren(layer);

            Assert.That(layer.Name, Is.EqualTo("Valves"));
            Assert.That(layer.Parents, Is.EqualTo(new[] { group }));
            Assert.That(group.FilteredChildren, Is.EqualTo(new[] { layer }));

            group.IsSelected = false;

            Assert.That(group.FilteredChildren, Is.Empty);
        }
    }
}
