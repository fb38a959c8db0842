/*
 * Builds XsdModel instances from a small two-level schema written to the app directory. The tests
 * check element lookup by path, key and keyref links, rejection of an unsupported simple type, the
 * schema cache file and the content-model automaton. WriteSchema fills {0} with extra top-level
 * definitions. Several tests add an unused simple type with a name of their own, so their schema
 * text differs from the plain one.
 */
using System;
using System.IO;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.XmlModel.XmlModel;
using NUnit.Framework;

namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// Job 1, loading the project XSD: XsdModel.LoadSchema and CreateNewXsdModelCached build the
    /// element, simple-type and key model from a small schema the test writes itself.
    /// </summary>
    [TestFixture]
    public class XsdModelTest : AppDirectoryFixture
    {
        /// <summary>
        /// dbconnectKey on dbconnects keys each dbconnect by its required id. tableDbconnectRef on
        /// common points each table's ref-dbconnect at that key. {0} takes extra top-level
        /// definitions.
        /// </summary>
        private const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""common"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""dbconnects"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""dbconnect"" minOccurs=""0"" maxOccurs=""unbounded"">
                      <xs:complexType>
                        <xs:attribute name=""id"" type=""nameType"" use=""required"" />
                        <xs:attribute name=""user"" type=""nameType"" />
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                </xs:complexType>
                <xs:key name=""dbconnectKey"">
                  <xs:selector xpath=""dbconnect"" />
                  <xs:field xpath=""@id"" />
                </xs:key>
              </xs:element>
              <xs:element name=""table"" minOccurs=""0"" maxOccurs=""unbounded"">
                <xs:complexType>
                  <xs:attribute name=""ref-dbconnect"" type=""nameType"" />
                </xs:complexType>
              </xs:element>
            </xs:sequence>
          </xs:complexType>
          <xs:keyref name=""tableDbconnectRef"" refer=""dbconnectKey"">
            <xs:selector xpath=""table"" />
            <xs:field xpath=""@ref-dbconnect"" />
          </xs:keyref>
        </xs:element>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""nameType"">
    <xs:restriction base=""xs:string"" />
  </xs:simpleType>
  {0}
</xs:schema>";

        /// <summary>
        /// Always writes the same file name, replacing the file from any earlier write, and returns
        /// its path.
        /// </summary>
        private string WriteSchema(string extra)
        {
            var path = Path.Combine(directory, "project-configuration.xsd");
            File.WriteAllText(path, Schema.Replace("{0}", extra));
            return path;
        }

        [Test]
        public void LoadsElementsAndLinksKeysToTheirAttributes()
        {
            var schema = XsdModel.XsdModel.LoadSchema(WriteSchema(string.Empty));
            Exception error = null;

            // Any build error is captured by the callback instead of thrown.
            var model = XsdModel.XsdModel.CreateNewXsdModelCached(schema, (m, e) => error = e, null, false);

            Assert.IsNull(error);
            // Elements are looked up by their slash-separated path from the root.
            Assert.IsTrue(model.IsElementInSchema("synxml/common/dbconnects/dbconnect"));
            // The key's target is the attribute named by its field xpath, @id.
            var targets = model.FindTargetReferenceForKey(model.GetKeyByName("dbconnectKey"));
            Assert.AreEqual(new[] { "id" }, targets.Select(t => t.AttributeNodeBase.GetName()).ToArray());
            // The keyref is found through the name of the key it refers to.
            Assert.AreEqual(new[] { "tableDbconnectRef" }, model.GetKeyRefsByKeyName("dbconnectKey").Select(k => k.Name).ToArray());
            // the key links are kept in the schema cache file, and the same schema gives the cached model
            Assert.AreEqual(1, Directory.GetFiles(Configuration.WOAuthorAppDirectorySchemaCache).Length);
            // Loading the same text again returns the very same instance, not an equal one.
            Assert.AreSame(model, XsdModel.XsdModel.CreateNewXsdModelCached(XsdModel.XsdModel.LoadSchema(WriteSchema(string.Empty)), null, null, false));
        }

        [Test]
        public void UnsupportedSimpleTypeIsReportedToTheErrorCallback()
        {
            // A simple type based on xs:decimal is not supported, and the failure goes to the
            // error callback.
            var schema = XsdModel.XsdModel.LoadSchema(WriteSchema(@"<xs:simpleType name=""sizeType""><xs:restriction base=""xs:decimal"" /></xs:simpleType>"));
            Exception error = null;

            XsdModel.XsdModel.CreateNewXsdModelCached(schema, (m, e) => error = e, null, false);

            Assert.IsInstanceOf<XmlSchemaException>(error);
        }

        [Test]
        public void AttributeOfABuiltInTypeIsLoaded()
        {
            var path = WriteSchema(string.Empty);
            // Edits the written file in place so that user uses the built-in xs:string instead of
            // nameType.
            File.WriteAllText(path, File.ReadAllText(path).Replace(@"name=""user"" type=""nameType""", @"name=""user"" type=""xs:string"""));
            Exception error = null;

            var model = XsdModel.XsdModel.CreateNewXsdModelCached(XsdModel.XsdModel.LoadSchema(path), (m, e) => error = e, null, false);

            Assert.IsNull(error);
            Assert.IsTrue(model.IsElementInSchema("synxml/common/dbconnects/dbconnect"));
        }

        [Test]
        public void KeyLinksAreReadBackFromTheSchemaCacheFile()
        {
            var path = WriteSchema(@"<xs:simpleType name=""cacheType""><xs:restriction base=""xs:string"" /></xs:simpleType>");
            // The first build writes the single cache file for this schema.
            XsdModel.XsdModel.CreateNewXsdModelCached(XsdModel.XsdModel.LoadSchema(path), null, null, false);
            // the next load takes the key links from the file, not from a new search
            var cacheFile = Directory.GetFiles(Configuration.WOAuthorAppDirectorySchemaCache).Single();
            // Rewrites the cached key target from id to user. The Replace only works while the
            // cached text contains "id"] in that form.
            File.WriteAllText(cacheFile, File.ReadAllText(cacheFile).Replace("\"id\"]", "\"user\"]"));
            // Built with new and InitSchema, so this model goes through initialisation itself
            // instead of returning the cached instance.
            var model = new UncachedXsdModel();

            model.InitSchema(XsdModel.XsdModel.LoadSchema(path), null, null, false);

            var targets = model.FindTargetReferenceForKey(model.GetKeyByName("dbconnectKey"));
            // user is not the key's field in the schema, so this value can only come from the
            // edited cache file.
            Assert.AreEqual(new[] { "user" }, targets.Select(t => t.AttributeNodeBase.GetName()).ToArray());
        }

        [Test]
        public void ContentModelDecidesChildOrderAndWhereAChildMayBeAdded()
        {
            var schema = XsdModel.XsdModel.LoadSchema(WriteSchema(@"<xs:simpleType name=""orderType""><xs:restriction base=""xs:string"" /></xs:simpleType>"));
            // The model may be the cached one from an earlier build; only the common element's
            // content model is used.
            var common = XsdModel.XsdModel.CreateNewXsdModelCached(schema, null, null, false).GetSchemaElementByName("common");

            // The automaton follows common's sequence: dbconnects once, then table zero or more
            // times.
            var machine = new DFAMachine(common.Child);

            // dbconnects followed by two tables is accepted.
            Assert.IsTrue(machine.CanSymbolsBeExecuted(new[] { "dbconnects", "table", "table" }));
            // Order matters: table before dbconnects is rejected.
            Assert.IsFalse(machine.CanSymbolsBeExecuted(new[] { "table", "dbconnects" }));
            // After dbconnects, table may be added at index 1, right behind it.
            Assert.AreEqual(1, machine.GetAddablePositions(new[] { "dbconnects" })["table"]);
        }

        [Test]
        public void ContentModelNeedsTheMinimumCountOfARepeatedChild()
        {
            var path = WriteSchema(@"<xs:simpleType name=""countType""><xs:restriction base=""xs:string"" /></xs:simpleType>");
            // Raises the minimum count of table from 0 to 2.
            File.WriteAllText(path, File.ReadAllText(path).Replace(@"name=""table"" minOccurs=""0""", @"name=""table"" minOccurs=""2"""));
            var common = XsdModel.XsdModel.CreateNewXsdModelCached(XsdModel.XsdModel.LoadSchema(path), null, null, false).GetSchemaElementByName("common");

            var machine = new DFAMachine(common.Child);

            // One table falls short of the minimum of 2; two tables meet it.
            Assert.IsFalse(machine.CanSymbolsBeExecuted(new[] { "dbconnects", "table" }));
            Assert.IsTrue(machine.CanSymbolsBeExecuted(new[] { "dbconnects", "table", "table" }));
        }

        /// <summary>
        /// An empty subclass, so a model can be created with new and initialised directly.
        /// </summary>
        private sealed class UncachedXsdModel : XsdModel.XsdModel
        {
        }
    }
}
