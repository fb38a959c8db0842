namespace App.Resources {
    
    /// <summary>
    /// The icon resources that ResourceHelper reads (resource base name App.Resources.IconResources).
    /// The first commit's generated class (Ixvetia.Standalone.Themes.cs) takes every key from the hidden
    /// string table App.Text.StringTable and stays out of the build; this holds only the member ResourceHelper calls.
    /// </summary>
    internal class IconResources {
        
        /// <summary>
        /// Null means lookups use each thread's CurrentUICulture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
    }
}
