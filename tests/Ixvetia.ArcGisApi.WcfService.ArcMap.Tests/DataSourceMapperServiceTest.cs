/*
 * Checks how DataSourceMapperService extends a layer's DataSource string and sets its
 * DataSourceType. It works from a mocked dataset whose workspace has a given type, a factory class
 * id and connection properties. The Map helper builds these mocks, runs SetDataSource on a layer
 * whose DataSource starts as "Roads;", and returns the layer so the tests can compare the string
 * field by field.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>Where an ArcMap layer's data lives (DataSourceMapperService), by the type of its workspace.</summary>
    [TestFixture]
    public class DataSourceMapperServiceTest
    {
        /// <summary>
        /// The connection argument is read in pairs, name then value, so it must have an even
        /// length; "DATABASE", path sets a single property.
        /// </summary>
        private static FeatureLayer Map(esriWorkspaceType type, string factoryClassId, params string[] connection)
        {
            var properties = new PropertySetClass();
            for (var i = 0; i < connection.Length; i += 2)
                properties.SetProperty(connection[i], connection[i + 1]);
            var factory = new Mock<IWorkspaceFactory>();
            factory.Setup(f => f.GetClassID()).Returns(new UIDClass { Value = factoryClassId });
            var workspace = new Mock<IWorkspace>();
            workspace.Setup(w => w.Type).Returns(type);
            workspace.Setup(w => w.ConnectionProperties).Returns(properties);
            workspace.Setup(w => w.WorkspaceFactory).Returns(factory.Object);
            var dataset = new Mock<IDataset>();
            dataset.Setup(d => d.Name).Returns("Roads");
            dataset.Setup(d => d.Workspace).Returns(workspace.Object);

            // The mapper appends to the existing "Roads;" instead of replacing it, which is why
            // each expected string starts with that prefix.
            var layer = new FeatureLayer { DataSource = "Roads;", TotalPath = new List<string> { "Roads" } };
            new DataSourceMapperService().SetDataSource(layer, dataset.Object);
            return layer;
        }

        /// <summary>File geodatabase (its workspace factory is tagged "E"; other local workspaces "P").</summary>
        [TestCase("{71FE75F0-EA0C-4406-873E-B7D53748AE7E}", "E")]
        [TestCase("{A06ADB96-D95C-11D1-AA81-00C04FA33A15}", "P")]
        public void SetDataSource_LocalDatabase_AppendsDatasetAndDatabasePath(string factoryClassId, string type)
        {
            var layer = Map(esriWorkspaceType.esriLocalDatabaseWorkspace, factoryClassId, "DATABASE", @"C:\data\city.gdb");

            // Traced for a local database: "Roads;" is followed by the dataset name "Roads", an
            // empty field, the DATABASE path and two more empty fields. Both factory ids give the
            // same string and differ only in the type letter.
            Assert.AreEqual(@"Roads;Roads;;C:\data\city.gdb;;", layer.DataSource);
            Assert.AreEqual(type, layer.DataSourceType);
        }

        [Test]
        public void SetDataSource_RemoteDatabase_AppendsServerInstanceDatabaseUserVersion()
        {
            var layer = Map(esriWorkspaceType.esriRemoteDatabaseWorkspace, "{D9B4FA40-D6D9-11D1-AA81-00C04FA33A15}",
                "SERVER", "db1", "INSTANCE", "sde:postgresql:db1", "DATABASE", "city", "USER", "gis", "VERSION", "sde.DEFAULT");

            // For a remote database the dataset name is not repeated: "Roads;" is followed by
            // SERVER, INSTANCE, DATABASE, USER and VERSION in that order, each separated by ";".
            Assert.AreEqual("Roads;db1;sde:postgresql:db1;city;gis;sde.DEFAULT", layer.DataSource);
            Assert.AreEqual("S", layer.DataSourceType);
        }
    }
}
