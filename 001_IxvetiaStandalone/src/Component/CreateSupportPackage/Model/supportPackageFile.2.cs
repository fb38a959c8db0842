/*
 * Holds one file listed for a support package, with its display name, full path and the owning
 * view model, and lets the entry remove itself from that view model's lists.
 */
using System.Windows;
using System.ComponentModel;
using System.Linq.Expressions;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Resource;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.XmlModel;
using Ixvetia.Standalone.Shared.Resource;
using Ixvetia.Globalisation.Helper;


namespace Ixvetia.Standalone.Component.CreateSupportPackage.Model
{
    public class SupportPackageFile
    {
        public CreateSupportPackageViewModel SupportPackage { get; set; }
        public string Filename { get; set; }
        public string TotalPath { get; set; }


        /// <summary>
        /// Calls Remove on both the project-file list and the screenshot list, so the entry leaves
        /// whichever one holds it; SupportPackage must be set first or this throws
        /// NullReferenceException.
        /// </summary>
        public void Remove()
        {
            SupportPackage.EsriProjectFiles.Remove(this);
            SupportPackage.ScreenshotFiles.Remove(this);
        }
    }
}
