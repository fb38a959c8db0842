/*
 * Checks undo and redo of edits made through an XML document built by XmlCache with an
 * XmlElementHistoryService. It covers a single attribute change, several changes grouped into one
 * step, and a removed child restored to its position. Each test starts from a freshly loaded
 * two-element document.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.XmlAdapter.History.Service;
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class XmlElementHistoryServiceTests
    {
        private XmlElementHistoryService _history;
        private IXmlElement _root;

        [SetUp]
        public void SetUp()
        {
            _history = new XmlElementHistoryService(null);
            IXmlDocument document = new XmlCache(_history).GetXmlDocument(new System.Xml.XmlDocument());
            document.LoadXml("<project name=\"a\"><layer/></project>");
            _root = document.DocumentElement;
        }

        [Test]
        public void UndoAndRedoOfAnAttributeChange()
        {
            _root.SetAttribute("name", "b");

            _history.Undo();
            Assert.AreEqual("a", _root.GetAttribute("name"));

            _history.Redo();
            Assert.AreEqual("b", _root.GetAttribute("name"));
        }

        [Test]
        public void GroupedChangesAreUndoneInOneStep()
        {
            using (_root.GroupHistory("two changes"))
            {
                _root.SetAttribute("name", "b");
                _root.AddChildElementToEnd("topic");
            }

            _history.Undo();

            Assert.AreEqual("a", _root.GetAttribute("name"));
            Assert.AreEqual(1, _root.ChildrenCount);
            // Nothing is left to undo after the grouped step, so loading the document in SetUp
            // added no entry.
            Assert.IsFalse(_history.CanUndo());
        }

        [Test]
        public void RemovedChildComesBackAtItsPosition()
        {
            _root.AddChildElementToEnd("topic");
            IXmlElement layer = _root.Children[0];
            // Clearing here makes the following Undo revert only the removal, not the topic added
            // just before.
            _history.Clear();

            _root.RemoveChild(layer);
            _history.Undo();

            // layer returns at index 0, ahead of topic, not at the end.
            Assert.AreEqual("layer", _root.Children[0].Name);
            Assert.AreEqual(2, _root.ChildrenCount);
        }
    }
}
