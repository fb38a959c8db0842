/*
 * NUnit tests with Moq mocks cover the custom validator that reports mapped layers lacking an
 * enabled shape field. Each test scripts the decorator mock's GetAllMappedLayers to return one
 * layer paired with a map. It then calls GetCustomErrorsAndWarnings with null as the first two
 * arguments and the mocked project configuration as the third. The validator reaches the layers
 * only through ConnectorNamesDecorator, which Setup wires to the decorator mock before every test.
 * A feature layer whose shape field is disabled must yield a warning naming both the map and the
 * layer, while every other case shown must yield nothing.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Standalone.Validator;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel;
using Moq;

namespace Ixvetia.Standalone.Tests.Validator
{
    [TestFixture]
    public class MissingShapeFieldCustomValidatorUTest
    {
        #region private members

        /// <summary>
        /// The mocks live as long as the fixture instance, so a GetAllMappedLayers setup from an
        /// earlier test stays in place until the next test replaces it; each test replaces it
        /// before calling the validator.
        /// </summary>
        private Mock<IProjectConfiguration> _ProjectConfig = new Mock<IProjectConfiguration>();
        private Mock<IConnectorInformationDecorator> _ConnectorInformationDecorator = new Mock<IConnectorInformationDecorator>();

        #endregion private members

        #region [Setups]

        [SetUp]
        public void Setup()
        {
            // Without this wiring the project configuration mock would not hand out the decorator
            // mock, and the layer lists scripted in the tests would never reach the validator.
            _ProjectConfig.Setup(m => m.ConnectorNamesDecorator).Returns(_ConnectorInformationDecorator.Object);
        }

        #endregion [Setups]

        #region tests

        [Test]
        public void TestIsEmpty()
        {
            // A bare BaseLayer with an unnamed Map is the baseline case: it is not a FeatureLayer
            // with fields, and the expected result is an empty sequence.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>( new BaseLayer(),new Map())
            });

            // The tests rely on the validator needing only the third argument for this check,
            // since the first two are passed as null.
            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestFeatureLayerWithShapeField()
        {
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new FeatureLayer()
                {
                        Fields = new List<LayerField>()
                        {
                            new LayerField()
                            {
                                // IsShapeField and IsEnabled both true make this the accepted
                                // case; only IsEnabled differs from the failing test that follows.
                                Name = "Shape",
                                IsShapeField = true,
                                IsEnabled = true
                            }
                        }
                    },new Map()
                    {
                        Name = "test"
                    })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestFeatureLayerWithoutShapeField()
        {
            // Unlike the accepted case, TotalPath is filled in here; the next test shows that its
            // entry is carried into the warning text.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new FeatureLayer()
                {
                    TotalPath = new List<string>()
                    {
                        "test"
                    },
                        Fields = new List<LayerField>()
                        {
                            new LayerField()
                            {
                                // The same shape field, now disabled, turns the result non-empty,
                                // so a field flagged as the shape field counts only while it is
                                // enabled.
                                Name = "Shape",
                                IsShapeField = true,
                                IsEnabled = false
                            }
                        }
                    },new Map()
                    {
                        Name = "test"
                    })
            });

            Assert.IsNotEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestFeatureLayerWithoutShapeFieldMapName()
        {
            // Distinct values, testLayer in TotalPath and testServer as the map name, let the
            // assertions tell which source each part of the message came from.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new FeatureLayer()
                {
                    TotalPath = new List<string>()
                    {
                        "testLayer"
                    },
                        Fields = new List<LayerField>()
                        {
                            new LayerField()
                            {
                                Name = "Shape",
                                IsShapeField = true,
                                IsEnabled = false
                            }
                        }
                    },new Map()
                    {
                        Name = "testServer"
                    })
            });

            // Only the first finding is checked; on an empty result FirstOrDefault yields null and
            // the Message access below throws, which fails the test.
            var validationError = new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object).FirstOrDefault();

            Assert.IsTrue(validationError.Message.Contains("testServer"));
            Assert.IsTrue(validationError.Message.Contains("testLayer"));
            // A disabled shape field must be reported with IsWarning set, that is, as a warning
            // rather than as an error.
            Assert.IsTrue(validationError.IsWarning);
        }

        [Test]
        public void TestRasterLayerWithoutShapeField()
        {
            // From here on, each test pairs a non-feature layer type created without fields with a
            // named map, and each expects no findings. Among the types shown, only feature layers
            // are therefore checked for a shape field.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new RasterLayer(),new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestGroupLayerWithoutShapeField()
        {
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new GroupLayer(),new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestAnnotationSubLayerWithoutShapeField()
        {
            // Annotation sub-layers and annotation layers are covered by separate tests, and both
            // are expected to pass without fields.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new AnnotationSubLayer(),new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestAnnotationLayerWithoutShapeField()
        {
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new AnnotationLayer(),new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestMosaicLayerWithoutShapeField()
        {
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new MosaicLayer() ,new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestStandaloneTableLayerWithoutShapeField()
        {
            // A standalone table with no fields at all is still expected to produce nothing, so
            // tables fall outside the shape-field requirement.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new StandaloneTableLayer(),new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestWfsLayerWithoutShapeField()
        {
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new WfsLayer() ,new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestTiledServiceLayerWithoutShapeField()
        {
            // The map is named here as well, so a finding would have had a map name to report; the
            // expected result is still empty.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new TiledServiceLayer(), new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }

        [Test]
        public void TestIMSLayerWithoutShapeField()
        {
            // The last layer-type case follows the same pattern: null for the first two arguments,
            // the mocked configuration as the third, and an empty result expected.
            _ConnectorInformationDecorator.Setup(m => m.GetAllMappedLayers()).Returns(new List<Tuple<BaseLayer, Map>>()
            {
                new Tuple<BaseLayer, Map>(new IMSLayer(), new Map()
                {
                    Name = "test"
                })
            });

            Assert.IsEmpty(new MissingShapeFieldCustomValidator().GetCustomErrorsAndWarnings(null, null, _ProjectConfig.Object));
        }
        #endregion tests
    }
}
