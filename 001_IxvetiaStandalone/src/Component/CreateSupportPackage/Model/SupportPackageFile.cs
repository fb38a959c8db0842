/*
 * A file attached to a support package, with its name and full path. Remove takes it out of both
 * of the package's file lists, so it works whichever list holds it.
 */
using Caliburn.Micro;

namespace Ixvetia.Standalone.Component.CreateSupportPackage.Model
{
    public class SupportPackageFile
    {
        public CreateSupportPackageViewModel SupportPackage { get; set; }

        public string Filename { get; set; }
        public string TotalPath { get; set; }

        public void Remove()
        {
            this.SupportPackage.EsriProjectFiles.Remove(this);
            this.SupportPackage.ScreenshotFiles.Remove(this);
        }
    }
}
