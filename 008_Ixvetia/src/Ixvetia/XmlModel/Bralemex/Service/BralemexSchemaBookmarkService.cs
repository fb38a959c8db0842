/*
 * Looks up the bookmarks element under the document root by XPath and returns it. When it is
 * missing, the schema creates it beneath the project configuration element, so a new element is
 * added only when none is found.
 */
using System;
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
	public class BralemexSchemaBookmarkService
	{
		/// <summary>
		/// fetches or adds bookmarks entry to the xml model 
		/// </summary>
		public IXmlElement GetBookmarksElement(BralemexSchema schema, IXmlModel model)
		{

			// Searches for an existing bookmarks element first, so the creation branch runs only
			// when this lookup yields null.
			IXmlElement bookmarksElement = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(String.Format(StringTableResource.STR_XPATH_ONLY, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS));
			if (bookmarksElement == null)
			{
				IXmlElement projectConfigElement = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(String.Format(StringTableResource.STR_XPATH_ONLY, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG));
				if (projectConfigElement == null)
				{
					// Without a project configuration element there is no parent for the
					// bookmarks, so the method throws a schema exception rather than returning
					// null.
					throw new XmlSchemaException(StringTableResource.STR_XPATH_NOT_FOUND);
				}
				// The schema builds the bookmarks element under the project configuration element
				// and tags it with the WOProject configuration type.
				bookmarksElement = schema.AddElementToParent(model, BralemexSchemaConstants.ELEMENT_SEARCH_GEO_BOOKMARKS, projectConfigElement, true, ProjectconfigurationType.WOProject);
			}
			return bookmarksElement;
		}
	}
}
