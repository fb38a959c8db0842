namespace Ixvetia.Standalone.Themes.Properties {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ixvetia.Standalone.Themes.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture { get; set; }
        
        /// <summary>
        ///   Looks up a localized string similar to The icon size parameter '{0}' is not a whole number.
        /// </summary>
        internal static string ParameterIncorrect => ResourceManager.GetString("ParameterIncorrect", Culture);
        
        /// <summary>
        ///   Looks up a localized string similar to The icon resource '{0}' was not found.
        /// </summary>
        internal static string ResourceNotFound => ResourceManager.GetString("ResourceNotFound", Culture);
    }
}
