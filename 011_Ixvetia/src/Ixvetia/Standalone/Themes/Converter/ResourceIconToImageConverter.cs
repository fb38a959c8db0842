/*
 * Turns an icon resource name and a size given as the binding parameter into a WPF ImageSource.
 * Results are cached per name and size in a static dictionary that all instances share.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Data;
using System.Windows.Media;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Themes.Converter
{
    public class ResourceIconToImageConverter : IValueConverter
    {
        /// <summary>
        /// Keys take the form "name:SizeN", so each requested size of the same icon is cached on
        /// its own.
        /// </summary>
        private static ConcurrentDictionary<string, ImageSource> dictionaries = new ConcurrentDictionary<string, ImageSource>();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string name = (string)value;

            int size = 0;

            try
            {
                // The parameter must be a numeric string such as "32"; a null or non-numeric
                // parameter ends in ArgumentException.
                size = int.Parse((string)parameter);
            }
            catch (Exception)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ParameterIncorrect, parameter));
            }

            string dictionaryKey = string.Format("{0}:Size{1}", name, size);

            if (dictionaries.ContainsKey(dictionaryKey) && dictionaries.TryGetValue(dictionaryKey, out ImageSource image))
            {
                return image;
            }

            System.Drawing.Icon icon = ResourceHelper.GetResourceObject(name) as System.Drawing.Icon;
            if (icon == null)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ResourceNotFound, name));
            }

            // The Icon constructor picks the image in the icon closest to size by size.
            image = WindowHelper.ToImageSource(new System.Drawing.Icon(icon, new System.Drawing.Size(size, size)));

            // If another thread stored this key first, TryAdd keeps that entry, but this call
            // still returns its own image.
            dictionaries.TryAdd(dictionaryKey, image);
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotImplementedException();
        }
    }
}
