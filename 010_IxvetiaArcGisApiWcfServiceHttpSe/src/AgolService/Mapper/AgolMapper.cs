/*
 * Converts REST client DTOs for web maps, folders, items and projects into the API model types.
 * Fields are copied one to one, and each DTO's optional error object becomes an error type and a
 * message. The mapper keeps no state, so callers can create one per conversion.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.WebOffice.Rest.Model;
using System;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Mapper
{
    public class AgolMapper
    {
        public WebMap MapWebMap(WebMapDto m)
        {
            // When m.Error is null, the null-conditional reads pass null to
            // GetMapErrorTypeFromInteger and leave ErrorMessage null.
            return new WebMap()
            {
                Folder = m.Folder,
                Id = m.Id,
                Tags = m.Tags,
                Summary = m.Summary,
                Title = m.Title,
                Description = m.Description,
                Link = MapLink(m.Link),
                Error = MapErrorTypeHelper.GetMapErrorTypeFromInteger(m.Error?.ErrorCode),
                ErrorMessage = m.Error?.Error
            };
        }

        public AgolFolder MapFolder(FolderDto folder)
        {
			return new AgolFolder
			{
				Id = folder.Id,
				Title = folder.Title,
				Error = MapErrorTypeHelper.GetMapErrorTypeFromInteger(folder.Error?.ErrorCode),
				ErrorMessage = folder.Error?.Error
			};
		}

        /// <summary>
        /// Copies only Href, so any other link data on the DTO is dropped.
        /// </summary>
        private WebMapLink MapLink(LinkDto link)
        {
            return new WebMapLink()
            {
                Href = link.Href
            };
        }
		internal AgolItem MapItem(ItemDto m)
		{
			return new AgolItem()
			{
				Folder = m.Folder,
				Id = m.Id,
				Tags = m.Tags,
				Summary = m.Summary,
				Title = m.Title,
				Description = m.Description,
				Link = MapLink(m.Link),
				Error = MapErrorTypeHelper.GetMapErrorTypeFromInteger(m.Error?.ErrorCode),
				ErrorMessage = m.Error?.Error,
				Type = m.Type
			};
		}

		/// <summary>
		/// The DTO's ConfigXml is carried over as ProjectXml.
		/// </summary>
		internal WebMapWoProject MapProject(ProjectDto project)
        {
			return new WebMapWoProject()
			{
				Error = MapErrorTypeHelper.GetMapErrorTypeFromInteger(project.Error?.ErrorCode),
				ErrorMessage = project.Error?.Error,
				ProjectXml = project.ConfigXml,
				Id = project.Id
			};
		}
	}
}
