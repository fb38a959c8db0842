using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using bralemex.UserMgmt;
using Ixvetia.Shared;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.UmDb.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using NUnit.Framework;
using Constants = Ixvetia.Globalisation.Constants;

namespace Ixvetia.UmDb.Tests
{
    /// <summary>
    /// Saving a project configuration into the UMDB and deleting it again, through UserManagementProjectAdapter as 001
    /// calls it (XmlTreeViewProjectService.SynchroniseUmdb, ShellManagerService.DeleteProject), with a project
    /// configuration that 008 loads from the test's own small XML and XSD.
    /// </summary>
    [TestFixture]
    public class ProjectSynchronisationTests
    {
        private const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""common"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""project"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""name"">
                      <xs:complexType>
                        <xs:sequence>
                          <xs:element name=""resource"" maxOccurs=""unbounded"">
                            <xs:complexType>
                              <xs:attribute name=""ref-locale"" type=""textType"" />
                              <xs:attribute name=""value"" type=""textType"" />
                            </xs:complexType>
                          </xs:element>
                        </xs:sequence>
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                </xs:complexType>
              </xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
        <xs:element name=""webgis"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""tools"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""tool-search""><xs:complexType /></xs:element>
                    <xs:element name=""tool-print""><xs:complexType /></xs:element>
                  </xs:sequence>
                </xs:complexType>
              </xs:element>
              <xs:element name=""map-collection"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""ags-onpremise-service"" maxOccurs=""unbounded"">
                      <xs:complexType>
                        <xs:attribute name=""id-mapservice"" type=""textType"" />
                        <xs:attribute name=""server"" type=""textType"" />
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                  <xs:attribute name=""ref-mapservice"" type=""textType"" />
                </xs:complexType>
              </xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
        <xs:element name=""internal"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""layerid-list"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""layerid-mapping"" minOccurs=""0"" maxOccurs=""unbounded"">
                      <xs:complexType>
                        <xs:attribute name=""layer-identifier"" type=""textType"" />
                        <xs:attribute name=""ref-mapservice"" type=""textType"" />
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                </xs:complexType>
              </xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""textType"">
    <xs:restriction base=""xs:string"" />
  </xs:simpleType>
  <xs:simpleType name=""export-output-filetype-list"">
    <xs:restriction base=""xs:string"">
      <xs:enumeration value=""pdf"" />
      <xs:enumeration value=""png"" />
    </xs:restriction>
  </xs:simpleType>
</xs:schema>";

        private const string Project = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration.xsd"">
  <common>
    <project>
      <name>
        <resource ref-locale=""en"" value=""Roads and rivers"" />
      </name>
    </project>
  </common>
  <webgis>
    <tools>
      <tool-search />
      <tool-print />
    </tools>
    <map-collection ref-mapservice=""m1"">
      <ags-onpremise-service id-mapservice=""m1"" server=""gis.example/arcgis/services/roads"" />
    </map-collection>
  </webgis>
  <internal>
    <layerid-list>
      <layerid-mapping layer-identifier=""roads"" ref-mapservice=""m1"" />
      <layerid-mapping layer-identifier=""bridges"" ref-mapservice=""m1"" />
    </layerid-list>
  </internal>
</synxml>";

        private UmdbServices services;
        private readonly UserManagementProjectAdapter adapter = new UserManagementProjectAdapter();

        [TearDown]
        public void TearDown()
        {
            services?.Dispose();
            services = null;
        }

        private UserManagementService LoginTo(ConfigurationProfile profile)
        {
            services = new UmdbServices(profile);
            UserManagementService umdb = services.Service;
            Assert.That(adapter.Login(profile, umdb.ConnectionService), Is.True, string.Join("\n", services.Notifications.Errors));
            return umdb;
        }

        private IProjectConfiguration LoadProject(string projectId)
        {
            File.WriteAllText(Path.Combine(services.Directory, "project-configuration.xsd"), Schema);
            string path = Path.Combine(services.Directory, projectId + ".xml");
            File.WriteAllText(path, Project);
            var errors = new List<Exception>();
            var loaded = false;
            var configuration = new ProjectConfiguration(new EmptyConnectorInformationDecorator(), path);
            configuration.Load(null, null, (file, e) => errors.Add(e), () => loaded = true, false);
            Assert.That(errors, Is.Empty);
            Assert.That(loaded, Is.True);
            return configuration;
        }

        private static Dictionary<string, LayerInformationForUserManagement> ConnectorLayers(params string[] identifiers)
            => identifiers.ToDictionary(i => i, i => new LayerInformationForUserManagement { LayerIdentifier = i });

        private void Save(ConfigurationProfile profile, IProjectConfiguration configuration, UserManagementService umdb)
        {
            adapter.SaveProject(profile, configuration, umdb, false, () => new[] { 10.0, 20.0, 30.0, 40.0 },
                (service, name, forLayers) => true, (service, name, osm) => ConnectorLayers("roads", "bridges"), element => { });
        }

        [Test]
        [Ignore("needs 008's BralemexSchemaConstants for the tools, map-collection, layer-id and base-map paths without the bralemex: prefix (README, UMDB)")]
        public void SaveWritesTheProjectIntoTheUmdbAndASecondSaveUpdatesIt()
        {
            string projectId = UmdbTestEnvironment.Unique("prj");
            var profile = UmdbTestEnvironment.Profile("test", UmdbTestEnvironment.Database);
            UserManagementService umdb = LoginTo(profile);
            IProjectConfiguration configuration = LoadProject(projectId);

            Save(profile, configuration, umdb);
            Save(profile, configuration, umdb);

            Assert.That(services.Notifications.Errors, Is.Empty);
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
            {
                var project = check.FindProjects(projectId, null).Single();
                Assert.That(project.Description, Is.EqualTo("Roads and rivers"));
                var map = project.Maps.Single();
                Assert.That(map.Layers.Select(l => l.Index), Is.EquivalentTo(new[] { "roads", "bridges" }));

                var search = check.FindApplications(Constants.ApplicationBralemexToolSearch).Single();
                Assert.That(search.AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "tool-search", "tool-print" }));
                Assert.That(check.FindApplicationRoles(Constants.RoleBralemexToolSearchView).Single().AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "tool-search", "tool-print" }));
                var notebook = check.FindApplications(Constants.ApplicationNotebook).Single();
                Assert.That(notebook.AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "pdf", "png" }));

                var extent = check.FindFilters(projectId + Constants.ExtentFilterFull).Single();
                Assert.That(((IGeoExtentFilter)extent).MaxY, Is.EqualTo(40.0));
            });
        }

        [Test]
        public void DeleteProjectRemovesTheProjectWithItsMapViewsAndKeepsItsServices()
        {
            string projectId = UmdbTestEnvironment.Unique("prj"), mapName = UmdbTestEnvironment.Unique("map");
            UserManagementService umdb = LoginTo(UmdbTestEnvironment.Profile("test", UmdbTestEnvironment.Database));
            var project = umdb.ConnectionService.GeoUserManagement.CreateProject(projectId, "", "");
            project.AppendMap(umdb.ConnectionService.GeoUserManagement.CreateMap(mapName, ""));
            project.InsertMapView("roads", "roads");
            project.InsertBaseMap("aerial", "aerial photos");
            umdb.ConnectionService.Commit();

            adapter.DeleteProject(umdb, projectId);

            Assert.That(services.Notifications.Warnings, Is.Empty);
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
            {
                Assert.That(check.FindProjects(projectId, null), Is.Empty);
                Assert.That(check.FindMaps(mapName, "*"), Has.Length.EqualTo(1));
            });
            Assert.That(umdb.ConnectionService.ActionLog.OfType<ActionLog.DeleteProjectActionLog>().Single().ToString(), Does.Contain(projectId));
        }
    }
}
