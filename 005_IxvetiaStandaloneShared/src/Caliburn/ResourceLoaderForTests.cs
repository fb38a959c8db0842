/*
 * Prepares WPF resources for test runs. When no Application exists yet, it creates one and merges
 * four resource dictionaries from the Ixvetia.Shared assembly into its resources. When an
 * Application already exists, nothing is loaded, so repeated calls add no duplicate dictionaries.
 */
namespace Ixvetia.Standalone.Shared.Caliburn
{
    using System;
    using System.Windows;
    using Control;

    public static class ResourceLoaderForTests
    {
        public static void LoadResourcesForTests()
        {
            if (Application.Current == null)
            {
                // Constructing an Application sets Application.Current, which the following lines
                // depend on; the instance itself is not kept.
                new Application();

                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Ixvetia.Shared;component/Control/ToolTipStyle.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Ixvetia.Shared;component/Control/FormComponentStyle.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Ixvetia.Shared;component/Control/ComboBoxStyle.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Ixvetia.Shared;component/Control/MessageView.xaml", UriKind.Relative)) as ResourceDictionary);
            }
        }
    }
}
