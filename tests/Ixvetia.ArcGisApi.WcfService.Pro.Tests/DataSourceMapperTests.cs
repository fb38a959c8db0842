/*
 * Checks how DataSourceMapperService.SetDataSource extends a layer's "name;" data source from a
 * SQL query data connection. For an SDE workspace it adds parts of the connection string and sets
 * type "S". For any other workspace factory it leaves the string unchanged and sets type "P".
 */
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    [TestFixture]
    public class DataSourceMapperTests
    {
        private static Model.FeatureLayer Map(WorkspaceFactory factory, string connection)
        {
            // The "Roads;" start value is what the assertions extend, so added parts follow its
            // trailing semicolon.
            var layer = new Model.FeatureLayer { DataSource = "Roads;", TotalPath = new List<string> { "Roads" } };
            new DataSourceMapperService().SetDataSource(layer, new CIMSqlQueryDataConnection { Dataset = "gis.Roads", WorkspaceConnectionString = connection, WorkspaceFactory = factory });
            return layer;
        }

        [Test]
        public void SetDataSource_Enterprise_AppendsServerInstanceDatabaseUserVersion()
        {
            var layer = Map(WorkspaceFactory.SDE, "SERVER=db1;INSTANCE=sde:postgresql:db1;DBCLIENT=postgresql;DATABASE=city;USER=gis;VERSION=sde.DEFAULT;AUTHENTICATION_MODE=DBMS");

            // Only SERVER, INSTANCE, DATABASE, USER and VERSION are taken over, in that order.
            // DBCLIENT and AUTHENTICATION_MODE do not appear.
            Assert.That(layer.DataSource, Is.EqualTo("Roads;db1;sde:postgresql:db1;city;gis;sde.DEFAULT"));
            Assert.That(layer.DataSourceType, Is.EqualTo("S"));
        }

        [Test]
        public void SetDataSource_OtherWorkspace_MarksTypePAndAddsNothing()
        {
            var layer = Map(WorkspaceFactory.Shapefile, "DATABASE=C:\\data");

            Assert.That(layer.DataSource, Is.EqualTo("Roads;"));
            Assert.That(layer.DataSourceType, Is.EqualTo("P"));
        }
    }
}
