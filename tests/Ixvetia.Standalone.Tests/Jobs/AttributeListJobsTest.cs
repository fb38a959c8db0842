using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The entries of the attribute list for the element selected in the project tree. The window builds them through
    /// its container (XmlTreeViewService.CreateAttributeNodeViewModelAndSubscribeEvents), whose build-up reads the view
    /// model's members, some naming WPF types, so each entry is built by its constructor, as EditLayersWizardService
    /// builds it.
    /// </summary>
    [TestFixture]
    public class AttributeListJobsTest : ProjectWindowFixture
    {
        /// <summary>
        /// An element whose text content is a string restricted by a pattern, and a table referring by key to one of
        /// the database connections.
        /// </summary>
        private const string ContentSchema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""common""><xs:complexType><xs:sequence>
          <xs:element name=""zoom""><xs:simpleType><xs:restriction base=""xs:string""><xs:pattern value=""[0-9]+"" /></xs:restriction></xs:simpleType></xs:element>
          <xs:element name=""dbconnect"" maxOccurs=""unbounded""><xs:complexType><xs:attribute name=""id-dbconnect"" type=""xs:string"" /></xs:complexType></xs:element>
          <xs:element name=""table""><xs:complexType><xs:attribute name=""ref-dbconnect"" type=""xs:string"" use=""optional"" /></xs:complexType></xs:element>
        </xs:sequence></xs:complexType>
          <xs:key name=""dbconnectKey""><xs:selector xpath=""dbconnect"" /><xs:field xpath=""@id-dbconnect"" /></xs:key>
          <xs:keyref name=""tableDbconnectRef"" refer=""dbconnectKey""><xs:selector xpath=""table"" /><xs:field xpath=""@ref-dbconnect"" /></xs:keyref>
        </xs:element>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
</xs:schema>";

        private const string ContentProject = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"">
  <common><zoom>12</zoom><dbconnect id-dbconnect=""db1"" /><dbconnect id-dbconnect=""db2"" /><table ref-dbconnect=""db2"" /></common>
</synxml>";

        protected override string ProjectSchema => ContentSchema;

        [Test]
        public void ThePatternRestrictedContentOfAnElementIsEditedAsAString()
        {
            var project = OpenProject("p1", ContentProject);
            var zoom = Shell.Resolve<XmlTreeViewService>().CreateXmlTreeModelElementRootElement(project).Children.Single().Children[0];

            var content = new AttributeNodeViewModel(Profile, project, null, new List<XmlTreeModelElement> { zoom }, new List<IXmlElement> { zoom.Element }, null, true);

            Assert.AreEqual(AttributeType.String, content.Type);
            Assert.AreEqual("12", content.Value);
        }

        /// <summary>
        /// The list reloads an entry after its elements changed outside it (a reference dropped or renamed elsewhere).
        /// </summary>
        [Test]
        public void ReloadingAnOptionalKeyReferenceSelectsTheKeyTheElementRefersTo()
        {
            var project = OpenProject("p1", ContentProject);
            var table = Shell.Resolve<XmlTreeViewService>().CreateXmlTreeModelElementRootElement(project).Children.Single().Children[3];
            var reference = new AttributeNodeViewModel(Profile, project, null, new List<XmlTreeModelElement> { table }, new List<IXmlElement> { table.Element },
                project.XmlModel.GetSchemaAttributes(table.Element).Single(), false);
            Assert.IsTrue(reference.IsOptional);
            Assert.Contains(null, reference.AllowedKeys);

            reference.ReloadAttribute();

            Assert.AreEqual("db2", reference.SelectedAllowedKey.RefID);
        }

        /// <summary>
        /// The list disposes its entries when another element is selected (XmlTreeViewSelectionElementAttributesService).
        /// </summary>
        [Test]
        public void SwitchingTheLanguageAfterTheListWasReplacedLeavesItsOldEntriesAlone()
        {
            var project = OpenProject("p1", ContentProject);
            var table = Shell.Resolve<XmlTreeViewService>().CreateXmlTreeModelElementRootElement(project).Children.Single().Children[3];
            var reference = new AttributeNodeViewModel(Profile, project, null, new List<XmlTreeModelElement> { table }, new List<IXmlElement> { table.Element },
                project.XmlModel.GetSchemaAttributes(table.Element).Single(), false);
            reference.Dispose();
            string language = GlobalisationSettings.Instance.Language;

            try
            {
                Assert.DoesNotThrow(() => GlobalisationSettings.Instance.ChangeCulture(GlobalisationSettings.TWO_LETTER_DE));
            }
            finally
            {
                GlobalisationSettings.Instance.ChangeCulture(language);
            }
            GC.KeepAlive(reference);
        }
    }
}
