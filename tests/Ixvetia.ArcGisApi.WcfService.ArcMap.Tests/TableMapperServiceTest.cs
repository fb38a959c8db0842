/*
 * Checks TableMapperService.GetTable on mocked standalone tables. The full table is also a dataset
 * with a server layer extension, field infos and one field. The bare table has only a name, Valid
 * and an empty field-info set. The mapper reaches the other interfaces on the same object, so each
 * test adds the ones it needs with Moq's As, and ids come from the uri-to-Guid function passed in.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>A standalone table of an ArcMap map as a model layer (TableMapperService).</summary>
    [TestFixture]
    public class TableMapperServiceTest
    {
        [Test]
        public void GetTable_StandaloneTable_TakesNameDataSourceServiceTableIdAndFields()
        {
            var serverExtension = new ServerLayerExtensionClass();
            // This ServiceTableID of 4 is what becomes the layer's ServiceLayerId.
            serverExtension.ServerProperties.SetProperty("ServiceTableID", 4);
            var ownerId = Mock.Of<IField>(f => f.Name == "OID");
            var table = new Mock<IStandaloneTable>();
            table.Setup(t => t.Name).Returns("Owners");
            table.Setup(t => t.Valid).Returns(true);
            // The OID field name matches the field "OID", which is what makes that field
            // IsObjectIdField.
            table.Setup(t => t.Table).Returns(Mock.Of<ITable>(t => t.OIDFieldName == "OID"));
            // The dataset name "gis.Owners" appears in none of the expected results: DataSource is
            // "Owners;" and TableName is "Owners".
            table.As<IDataset>().Setup(d => d.Name).Returns("gis.Owners");
            table.As<ITableExtensions>().Setup(e => e.ExtensionCount).Returns(1);
            table.As<ITableExtensions>().Setup(e => e.get_Extension(0)).Returns(serverExtension);
            var info = Mock.Of<IFieldInfo>(i => i.Alias == "Owner id" && i.Visible);
            table.As<IOrderedLayerFields>().Setup(o => o.FieldInfos).Returns(Mock.Of<IFieldInfoSet>(s => s.Count == 1 && s[0] == info));
            table.As<ITableFields>().Setup(f => f.FieldCount).Returns(1);
            table.As<ITableFields>().Setup(f => f.get_Field(0)).Returns(ownerId);
            table.As<ITableFields>().Setup(f => f.get_FieldInfo(0)).Returns(info);
            // IDisplayTable is added without any setup only so that the object implements it; its
            // members return Moq defaults.
            table.As<IDisplayTable>();
            var id = Guid.NewGuid();

            // The id function answers only for "Owners", so getting id back shows that the table
            // name is the uri used.
            var layer = (StandaloneTableLayer)new TableMapperService().GetTable(table.Object, Mock.Of<IMap>(m => m.Name == "Layers"),
                uri => uri == "Owners" ? id : Guid.Empty);

            Assert.AreEqual(("Owners", "Owners;", "Owners", 4, id, "Layers"), (layer.DisplayName, layer.DataSource, layer.TableName, layer.ServiceLayerId, layer.Id, layer.MapName));
            Assert.AreEqual(("OID", "Owner id", true), (layer.Fields[0].Name, layer.Fields[0].Alias, layer.Fields[0].IsObjectIdField));
        }

        [Test]
        public void GetTable_TableThatIsNoDataset_StillGivesTheLayer()
        {
            var table = new Mock<IStandaloneTable>();
            table.Setup(t => t.Name).Returns("Owners");
            table.Setup(t => t.Valid).Returns(true);
            table.As<IOrderedLayerFields>().Setup(o => o.FieldInfos).Returns(Mock.Of<IFieldInfoSet>());

            var layer = (StandaloneTableLayer)new TableMapperService().GetTable(table.Object, Mock.Of<IMap>(m => m.Name == "Layers"), uri => Guid.Empty);

            // Without a dataset, DataSource stays null, and without a server extension
            // ServiceLayerId is -1; neither case throws.
            Assert.AreEqual(("Owners", (string)null, -1), (layer.DisplayName, layer.DataSource, layer.ServiceLayerId));
        }
    }
}
