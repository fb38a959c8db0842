/*
 * Unit tests for ServicesListDtoMapper.MapServicesListDto, which turns a ServiceListDto into a
 * result carrying an Error, an ErrorMessage and a Services list. Each test builds a fresh
 * ServiceListDto with all three constructor arguments null and sets only its Services list, so the
 * mapped result depends on that list alone. One test feeds an empty list and checks that no error
 * is reported. The others feed a single ServiceListItemDto and check one mapped field each, so a
 * failure points to one property. The nullable last constructor argument is tried as true, false
 * and null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService.Mapper
{
    [TestFixture]
    public class ServicesListDtoMapperUTest
    {
        private Guid TestUuid { get; } = new Guid("99740d5e-ab1a-4356-8e42-a5e889427a40");

        [Test]
        public void TestMapServicesListDtoErrors()
        {
            // An empty list is valid input: the mapper must report MapErrorType.Ok and leave
            // ErrorMessage null rather than treat "no services" as a failure.
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>()
            };
            
            // Each test creates its own mapper, so no state carries over between tests.
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.IsNull(arcGisRestServices.ErrorMessage);
            Assert.AreEqual(Model.Additional.MapErrorType.Ok, arcGisRestServices.Error);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesName()
        {
            // Constructor order is name, type, status, endpoint, then the nullable gateway flag;
            // the tests below reuse these exact values and each asserts on the field one of them
            // maps to.
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", true)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // Count is asserted first, so FirstOrDefault cannot yield null here and a broken
            // mapping fails on the count instead of with a NullReferenceException.
            Assert.AreEqual("testName", arcGisRestServices.Services.FirstOrDefault().Name);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesStatus()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", true)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // Status comes from the third constructor argument, copied as given.
            Assert.AreEqual("statustype", arcGisRestServices.Services.FirstOrDefault().Status);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesEndpoint()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", true)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // EndpointUrl receives the fourth argument, including its scheme, unchanged.
            Assert.AreEqual("http://endpoint", arcGisRestServices.Services.FirstOrDefault().EndpointUrl);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesType()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", true)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // Type maps from the second argument; the lowercase value must come back as is, so the
            // mapping changes no casing.
            Assert.AreEqual("testtype", arcGisRestServices.Services.FirstOrDefault().Type);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesSynSoe()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", true)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // A fifth argument of true must come out as SynSoeGatewayCapable true.
            Assert.IsTrue(arcGisRestServices.Services.FirstOrDefault().SynSoeGatewayCapable);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesSynSoeFalse()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", false)
                }
            };
            
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // An explicit false must stay false.
            Assert.IsFalse(arcGisRestServices.Services.FirstOrDefault().SynSoeGatewayCapable);
        }
        
        [Test]
        public void TestMapServicesListDtoServicesSynSoeNull()
        {
            var servicesListDto = new ServiceListDto(null, null, null)
            {
                Services = new List<ServiceListItemDto>
                {
                    new ServiceListItemDto("testName", "testtype",
                        "statustype", "http://endpoint", null)
                }
            };
            
            // A null gateway flag is passed to check how the mapper handles a missing value.
            var arcGisRestServices = new ServicesListDtoMapper().MapServicesListDto(servicesListDto);
            
            Assert.AreEqual(1, arcGisRestServices.Services.Count);
            // Null must map to false, the same result as the explicit false in the test above.
            Assert.IsFalse(arcGisRestServices.Services.FirstOrDefault().SynSoeGatewayCapable);
        }
    }
}
