/*
 * Writes a plain-text report of orphaned references, with services, map views, layers and tables
 * each in their own section. Export turns each list into newline-separated names. GetResultString
 * then appends a section through AddStringGetResult only for non-empty text, and the result is
 * written to filePath through the passed-in IFileSystem.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.UmDb.GeoProjectAdapter;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard.Service
{
    public class ExportOrphanedReferencesService
    {
        public void Export(IFileSystem fileSystem, string filePath, List<IGeoMap> services, List<IGeoNamed> mapViews, List<IGeoLayer> layers, List<IGeoTable> jdbcTables)
        {
            // Null items become empty lines. A list holding a single null item therefore yields an
            // empty string, and its section is skipped.
            string contentServices = String.Join(Environment.NewLine, services.Select(l => l?.Name ?? ""));
            string contentMapViews = String.Join(Environment.NewLine, mapViews.Select(l => l?.Name ?? ""));
            // Layers are written as "Name (MapName)". A null layer still gives " ()", so any
            // non-empty layer list produces a section.
            string contentLayers = String.Join(Environment.NewLine,  layers.Select(l => l?.Name + " (" + l?.Map?.Name + ")"));
            string contentTables = String.Join(Environment.NewLine, jdbcTables.Select(l => l?.Name ?? ""));

            var content = GetResultString(contentServices, contentMapViews, contentLayers, contentTables);
            
            // Every section ends with a blank line, and the double newline is passed to
            // RemoveLastCharsFromIfExist so that the final one can be trimmed from the end of the
            // text.
            fileSystem.File.WriteAllText(filePath, UrlHelper.RemoveLastCharsFromIfExist(content, Environment.NewLine + Environment.NewLine));
        }
        
        private string GetResultString(string contentServices, string contentMapViews, string contentLayers, string contentTables)
        {
            string content = "";

            if (!string.IsNullOrEmpty(contentServices))
            {
                content = AddStringGetResult(content, "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPSERVICE", contentServices);
            }

            if (!string.IsNullOrEmpty(contentMapViews))
            {
                content = AddStringGetResult(content, "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPVIEW", contentMapViews);
            }

            if (!string.IsNullOrEmpty(contentLayers))
            {
                content = AddStringGetResult(content, "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_LAYER", contentLayers);
            }

            if (!string.IsNullOrEmpty(contentTables))
            {
                content = AddStringGetResult(content, "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_TABLE", contentTables);
            }

            return content;
        }
        
        /// <summary>
        /// A section is a line of tildes, the localised header with a colon, another line of
        /// tildes, the names, and then a blank line.
        /// </summary>
        private string AddStringGetResult(string oldString, string header, string contentServices)
        {
            string output = oldString + "~~~~~~~~~~~~" + System.Environment.NewLine;
            output += GlobalisationHelper.LocaliseString(header) + ":" + System.Environment.NewLine;
            output += "~~~~~~~~~~~~" + System.Environment.NewLine;
            output += contentServices + System.Environment.NewLine + System.Environment.NewLine;
            return output;
        }
    }
}
