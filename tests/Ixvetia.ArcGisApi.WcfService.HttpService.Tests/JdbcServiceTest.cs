/*
 * Checks JdbcService.UpdateMapAsync with mocked REST APIs for tables and connections. Service()
 * builds the service for a fixed connection url and user with the given table names. Named tables
 * go through GetTablesWithColumnsAsync, and an empty list goes only through the availability check
 * on the connections API. Every mock is rebuilt in SetUp, so calls verified in one test never come
 * from another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests
{
    /// <summary>
    /// The JDBC check through the WebOffice REST API: named tables are read with their columns and become table layers
    /// (a table the backend only warns about becomes a layer carrying the warning); a connection without tables is only
    /// checked.
    /// </summary>
    [TestFixture]
    public class JdbcServiceTest
    {
        private Mock<IApiHttpService> _api;
        private Mock<IWebauthorJdbcTablesApi> _tables;
        private Mock<IWebauthorJdbcConnectionsApi> _connections;

        [SetUp]
        public void SetUp()
        {
            _api = new Mock<IApiHttpService>();
            _api.Setup(a => a.ConfigurationProfile).Returns(Mock.Of<IConfigurationProfileServiceSettings>(p => p.Language == "de-DE"));
            // Passing the method group Guid.NewGuid makes each GetIDByUri call return a new id
            // instead of one shared value.
            _api.Setup(a => a.GetIDByUri(It.IsAny<string>())).Returns(Guid.NewGuid);
            _tables = new Mock<IWebauthorJdbcTablesApi>();
            _connections = new Mock<IWebauthorJdbcConnectionsApi>();
        }

        private JdbcService Service(params string[] tables) =>
            new JdbcService(_api.Object, new JdbcServiceInfo("jdbc:postgresql://127.0.0.1/gis", "gis", null, tables), _tables.Object, _connections.Object);

        [Test]
        public async Task NamedTablesBecomeTableLayersWithTheirFields()
        {
            var roads = new TableDto
            {
                Name = "roads", FullName = "public.roads",
                Columns = new List<ColumnDto> { new ColumnDto { Name = "ID", Type = ColumnDto.TypeEnum.Rowid }, new ColumnDto { Name = "NAME", Type = ColumnDto.TypeEnum.String } },
                Indexes = new List<IndexDto> { new IndexDto { Fields = new List<string> { "name" } } }
            };
            // The names are quoted and joined with a comma, so "roads", "parcels" must arrive as
            // "\"roads\",\"parcels\"". The setup applies only when every fixed argument matches.
            _tables.Setup(t => t.GetTablesWithColumnsAsync("jdbc:postgresql://127.0.0.1/gis", "gis", null, "\"roads\",\"parcels\"", It.IsAny<string>(), 90))
                .ReturnsAsync(new SchemaListDto
                {
                    Warnings = new List<WarningDto> { new WarningDto("JDBC_TABLE_WARNING", "public.parcels", "no such table") },
                    Schemas = new List<SchemaDto> { new SchemaDto { Name = "public", Owner = "gis", Tables = new List<TableDto> { roads } } }
                });
            var service = Service("roads", "parcels");

            Assert.IsTrue(await service.UpdateMapAsync());

            var layers = service.Map.Layers.Cast<JdbcTable>().ToList();
            // Found tables come first under their own name. A table that only has a warning
            // follows, named by the warning's full name "public.parcels".
            Assert.AreEqual(new[] { "roads", "public.parcels" }, layers.Select(l => l.DisplayName));
            Assert.AreEqual("public", layers[0].SchemaName);
            // The Rowid column becomes the object id field.
            Assert.IsTrue(layers[0].Fields.Single(f => f.Name == "ID").IsObjectIdField);
            // The index names "name" in lower case and still marks the column "NAME", so the match
            // ignores case.
            Assert.IsTrue(layers[0].Fields.Single(f => f.Name == "NAME").HasIndex);
            // The warning text becomes the ErrorMessage of the table's layer instead of making the
            // update fail.
            Assert.AreEqual("no such table", layers[1].ErrorMessage);
        }

        [Test]
        public async Task ConnectionWithoutTablesIsOnlyChecked()
        {
            var service = Service();

            Assert.IsTrue(await service.UpdateMapAsync());

            // With no tables, only availability is checked, for the same url and user.
            _connections.Verify(c => c.CheckAvailabilityAsyncWithHttpInfo("jdbc:postgresql://127.0.0.1/gis", "gis", null, It.IsAny<string>(), 90));
            // Checks that no call at all reached the tables API.
            _tables.VerifyNoOtherCalls();
            Assert.IsEmpty(service.Map.Layers);
        }
    }
}
