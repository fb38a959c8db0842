/*
 * Looks up named objects in the IconResources resource set for its current culture, and for
 * bitmaps rescales them to a requested width and height and converts them into WPF image sources.
 */
using System.Drawing;
using System.Resources;
using App.Resources;
using Ixvetia.Shared.Helper;
using Bitmap = System.Drawing.Bitmap;

namespace Ixvetia.Standalone.Themes
{
    public class ResourceHelper
    {
        public static object GetResourceObject(string resourceName)
        {
            ResourceManager resourceManager = new ResourceManager(typeof(IconResources));
            return resourceManager.GetObject(resourceName, IconResources.Culture);
        }

        public static System.Windows.Media.ImageSource GetResourceImage(string resourceName, int width, int height)
        {
            Bitmap bitmap = GetResourceObject(resourceName) as Bitmap;
            // A missing name and a resource that is not a bitmap both end here and yield null, not
            // an exception.
            if (bitmap == null)
            {
                return null;
            }
            return new System.Drawing.Bitmap(bitmap, width, height).ToImageSource();
        }
    }
}
