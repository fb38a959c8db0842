/*
 * Serves WebOffice requests from the tree's loaded project. It returns the print templates that
 * BralemexSchemaPrintService extracts from the XmlModel, and a project descriptor; both also carry
 * the connection state and connected map names for a given connector instance. Each method returns
 * null when no XmlModel is loaded. Template data is copied into the API model, and language-keyed
 * text dictionaries are turned into Resource lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    // inside the namespace, so it is found before the namespace Ixvetia.WebOffice
    using WebOffice = Ixvetia.ArcGisApi.Model.WebOffice;

    public class XmlTreeViewWebOfficeService : WebOffice.IWebOfficeService
    {
        public XmlTreeViewModel XmlTreeViewModel { get; private set; }

        public XmlTreeViewWebOfficeService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        /// <summary>
        /// Each schema template becomes a PrintTemplate with its page id and copied generic
        /// elements. Caption and field texts are mapped so that a key "en" with value "Title"
        /// becomes a Resource with Language "en" and Value "Title".
        /// </summary>
        public WebOffice.PrintTemplateList GetWebOfficePrintTemplates(Guid connectorInstanceId)
        {
            if (XmlTreeViewModel.ProjectConfig?.XmlModel == null)
            {
                return null;
            }

            List<WebOffice.PrintTemplate> resultElements = new List<WebOffice.PrintTemplate>();

            new BralemexSchemaPrintService().GetPrintTemplates(XmlTreeViewModel.ProjectConfig.XmlModel).ForEach(e =>
            {
                WebOffice.PrintTemplate et = new WebOffice.PrintTemplate
                {
                    PrintPageId = e.PrintPageId,
                    PrintGenericElements = new List<WebOffice.PrintGenericElement>()
                };
                // The template is added before its elements are filled; because the list holds the
                // same reference, elements added afterwards still appear.
                resultElements.Add(et);

                e.PrintGenericElements.ForEach(pe =>
                {
                    et.PrintGenericElements.Add(new WebOffice.PrintGenericElement
                    {
                        TechnicalNameField = pe.TechnicalNameField,
                        TechnicalNameCaption = pe.TechnicalNameCaption,
                        TextElementCaption = pe.TextElementCaption.Select(k => new WebOffice.Resource
                        {
                            Language = k.Key,
                            Value = k.Value,
                        }).ToList(),
                        TextElementField = pe.TextElementField.Select(k => new WebOffice.Resource
                        {
                            Language = k.Key,
                            Value = k.Value,
                        }).ToList(),
                    });
                });
            });

            // Id and path are taken from GetWebOfficeProject, which is called twice and builds a
            // new descriptor each time. The connection fields are queried from the connection
            // manager again directly.
            return new WebOffice.PrintTemplateList
            {
                WebOfficeId = GetWebOfficeProject(connectorInstanceId)?.WebOfficeId,
                ProjectConfigurationPath = GetWebOfficeProject(connectorInstanceId)?.ProjectConfigurationPath,
                PrintTemplates = resultElements,
                IsConnectedWithInstance = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectorProjectConnectionManagerConnectorInformation.IsConnectorInstanceConnected(connectorInstanceId),
                ConnectedMapsOfThisInstance = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectorProjectConnectionManagerConnectorInformation.GetConnectorInstanceConnectedMapNames(connectorInstanceId),
            };
        }

        /// <summary>
        /// The id comes from the configuration's WOProjectID and the path from the tree's file
        /// path. Connection state is requested fresh on each call, so it reflects the instance as
        /// it is now.
        /// </summary>
        public WebOffice.WebOfficeProject GetWebOfficeProject(Guid connectorInstanceId)
        {
            if (XmlTreeViewModel.ProjectConfig?.XmlModel == null)
            {
                return null;
            }

            return new WebOffice.WebOfficeProject
            {
                WebOfficeId = XmlTreeViewModel.ProjectConfig.WOProjectID,
                ProjectConfigurationPath = XmlTreeViewModel.FilePath,
                IsConnectedWithInstance = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectorProjectConnectionManagerConnectorInformation.IsConnectorInstanceConnected(connectorInstanceId),
                ConnectedMapsOfThisInstance = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectorProjectConnectionManagerConnectorInformation.GetConnectorInstanceConnectedMapNames(connectorInstanceId),
            };
        }

    }
}
