/*
 * Tests for the service that the XmlCommonGroundFactory returns. Initialise rebuilds two lists of
 * three documents before each test: xmlHull holds bare stubs (two project roots and one query
 * root), and simpleProjectXml holds simple-project stubs that each get an added query child. Each
 * test passes one list to SynchroniseToCommonGround and checks the returned document's root
 * InnerXml, a root attribute, or the NeedsChanges count against StringHelper values. Several tests
 * call the service twice on the same list and expect the second result to reflect the first call
 * or an edit made between the calls.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using NUnit.Framework;

namespace Ixvetia.XmlModel.Tests.XmlCommonGround
{
    [TestFixture]
    public class XmlCommonGroundServiceTest
    {
        /// <summary>
        /// Three separate documents: two have a project element as root and one has a query
        /// element, so their roots do not match.
        /// </summary>
        private readonly List<IXmlDocument> xmlHull = new List<IXmlDocument>();

        /// <summary>
        /// Three documents built the same way, so at first they share a project with a query child.
        /// </summary>
        private readonly List<IXmlDocument> simpleProjectXml = new List<IXmlDocument>();

        /// <summary>
        /// Initialise uses this factory to create a new service for each test.
        /// </summary>
        private readonly IXmlCommonGroundFactory factory = new XmlCommonGroundFactory();

        private IXmlCommonGroundService objectUnderTest;

        [SetUp]
        public void Initialise()
        {
            // NUnit keeps one fixture instance for all its tests. Without this clearing, the
            // readonly lists would grow by three documents per test and carry edits from earlier
            // tests.
            xmlHull.Clear();
            simpleProjectXml.Clear();

            // The first two stubs share the project element name and the third uses the query
            // name. All three are built with the false flag, unlike the true flag used for the
            // simple projects below.
            var nodeAdapter1 = NodeHelper.GetXmlElementStub(StringHelper.GetProjectElementName(), false );
            var nodeAdapter2 = NodeHelper.GetXmlElementStub(StringHelper.GetProjectElementName(), false);
            var nodeAdapter3 = NodeHelper.GetXmlElementStub(StringHelper.GetQueryElementName(), false);
            xmlHull.Add(nodeAdapter1.OwnerDocument);
            xmlHull.Add(nodeAdapter2.OwnerDocument);
            xmlHull.Add(nodeAdapter3.OwnerDocument);

            nodeAdapter1 = NodeHelper.GetXmlElementStub(StringHelper.GetSimpleProject(),true);
            nodeAdapter2 = NodeHelper.GetXmlElementStub(StringHelper.GetSimpleProject(),true);
            nodeAdapter3 = NodeHelper.GetXmlElementStub(StringHelper.GetSimpleProject(),true);
            // Each call appends a query element to the stub's parent, created through that stub's
            // own OwnerDocument.
            nodeAdapter1.Parent.AddChildElement(nodeAdapter1.OwnerDocument.CreateElement(StringHelper.GetQueryElementName()));
            nodeAdapter2.Parent.AddChildElement(nodeAdapter2.OwnerDocument.CreateElement(StringHelper.GetQueryElementName()));
            nodeAdapter3.Parent.AddChildElement(nodeAdapter3.OwnerDocument.CreateElement(StringHelper.GetQueryElementName()));
            simpleProjectXml.Add(nodeAdapter1.OwnerDocument);
            simpleProjectXml.Add(nodeAdapter2.OwnerDocument);
            simpleProjectXml.Add(nodeAdapter3.OwnerDocument);

            // A new service per test, so service state does not carry over between tests.
            objectUnderTest = factory.GetService();
        }

        /// <summary>
        /// Passed to Assert.Throws, which needs a parameterless delegate. It sends a null list to
        /// the service.
        /// </summary>
        private void TestSimpleProjectsNullDelegate()
        {
            objectUnderTest.SynchroniseToCommonGround(false, null );
        }

        #region synchronise the first document

        [Test]
        public void TestRemoveCommonFirstDocument()
        {
            // The first call passes true and expects the common ground of the three untouched
            // documents to be the project element with its query.
            var result = objectUnderTest.SynchroniseToCommonGround(true, simpleProjectXml);
            Assert.NotNull(result);
            Assert.AreEqual(StringHelper.GetProjectAndQueryElementXml(), result.Document.DocumentElement.InnerXml);

            // remove query from the frist node
            simpleProjectXml.First().DocumentElement.RemoveChildAt(0);
            // The query is now missing from the first document only, yet the expected result drops
            // it, so an element must be present in every document to stay common.
            result = objectUnderTest.SynchroniseToCommonGround(false, simpleProjectXml);

            Assert.AreEqual(StringHelper.GetProjectOnlyXml(), result.Document.DocumentElement.InnerXml);
        }

        #endregion

        #region synchronise the last document

        [Test]
        public void TestRemoveCommonLastDocument()
        {
            var result = objectUnderTest.SynchroniseToCommonGround(true, simpleProjectXml);
            Assert.NotNull(result);
            Assert.AreEqual(StringHelper.GetProjectAndQueryElementXml(), result.Document.DocumentElement.InnerXml);

            // remove query from the last document node
            simpleProjectXml.Last().DocumentElement.RemoveChildAt(0);
            // Same check as the first-document test, but the query is removed from the last
            // document. A different position in the list must give the same result.
            result = objectUnderTest.SynchroniseToCommonGround(false, simpleProjectXml);

            Assert.AreEqual(StringHelper.GetProjectOnlyXml(), result.Document.DocumentElement.InnerXml);
        }

        #endregion

        // If the documents list is empty, no synchronising will occur
        [Test]
        public void TestSimpleProjectsEmptry()
        {
            // An empty list yields null rather than an empty result document.
            var result = objectUnderTest.SynchroniseToCommonGround(false, new List<IXmlDocument>());
            Assert.AreEqual( null, result );
        }

        // If the documents is null, an exception will occur.
        [Test]
        public void TestSimpleProjectsNull()
        {
            // A null list raises XmlSchemaException rather than returning null as the empty list
            // does.
            Assert.Throws<XmlSchemaException>(TestSimpleProjectsNullDelegate);
        }

        [Test]
        public void TestSimpleProjects()
        {
            // No assertions: the test passes as long as synchronising documents with mismatched
            // roots throws nothing.
            objectUnderTest.SynchroniseToCommonGround( false, xmlHull);
        }

        [Test]
        public void TestDifferentElementsDoesNotExist()
        {
            var result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);
            // The roots differ, so the expected result has neither a project nor a query child
            // under its root.
            Assert.IsFalse(result.Document.DocumentElement.Children.Any(element => string.Equals(element.Name, StringHelper.GetProjectElementName())));
            Assert.IsFalse(result.Document.DocumentElement.Children.Any(element => string.Equals(element.Name, StringHelper.GetQueryElementName())));
        }

        [Test]
        public void TestSimpleSimpleAttributesNotCommon()
        {
            // Only the first document gets this attribute, so it is not common, and the result
            // carries the blank value instead.
            xmlHull.First().DocumentElement.SetAttribute(StringHelper.GetOutputSpatialReferenceAttributeName(), StringHelper.GetLatLonWkidString());
            var result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);
            Assert.IsNotNull( result );
            Assert.AreEqual( StringHelper.GetBlankAttributeValue(), result.Document.DocumentElement.GetAttribute(StringHelper.GetOutputSpatialReferenceAttributeName() ) );
        }

        [Test]
        public void TestSimpleSimpleAttributesCommon()
        {
            // All three documents get the same value, so the result is expected to keep it.
            xmlHull.ForEach(document => document.DocumentElement.SetAttribute(StringHelper.GetInputSpatialReferenceAttributeName(), StringHelper.GetLatLonWkidString()));
            var result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);
            Assert.IsNotNull( result );
            Assert.AreEqual(StringHelper.GetLatLonWkidString(), result.Document.DocumentElement.GetAttribute(StringHelper.GetInputSpatialReferenceAttributeName()));
        }

        [Test]
        public void TestSimpleSimpleAttributeChanges()
        {
            xmlHull.ForEach(document => document.DocumentElement.SetAttribute(StringHelper.GetInputSpatialReferenceAttributeName(), StringHelper.GetLatLonWkidString()));
            var result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);
            Assert.IsNotNull( result );
            // The first call is expected to report two entries in NeedsChanges.
            Assert.AreEqual( 2, result.NeedsChanges.Count );

            // The previous actions should have a knockon to the rest of the documents, so
            // re-run and check that all documents are not missing attributes...
            result = objectUnderTest.SynchroniseToCommonGround(false, xmlHull);
            Assert.IsNotNull(result);
            // The second call on the same list is expected to report no further changes.
            Assert.AreEqual( 0, result.NeedsChanges.Count );
        }

        #region alter the first document with attribute

        [Test]
        public void TestAlreadyConnectedElements()
        {
            xmlHull.ForEach(document => document.DocumentElement.SetAttribute(StringHelper.GetInputSpatialReferenceAttributeName(), StringHelper.GetLatLonWkidString()));
            var result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);

            // use the synchronisation to blank the current attribute and remove the linked conditions...
            xmlHull.First().DocumentElement.SetAttribute(StringHelper.GetInputSpatialReferenceAttributeName(), StringHelper.GetAlternateLatLonWkidString());
            // The first document now holds a different value than the other two, so the attribute
            // is no longer common and the result is expected to be blank.
            result = objectUnderTest.SynchroniseToCommonGround( false, xmlHull);

            Assert.AreEqual( StringHelper.GetBlankAttributeValue(), result.Document.DocumentElement.GetAttribute(StringHelper.GetInputSpatialReferenceAttributeName()));
        }

        #endregion
    }
}
