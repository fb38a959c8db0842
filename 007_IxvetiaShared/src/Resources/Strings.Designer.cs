//------------------------------------------------------------------------------
// Strongly typed access to Resources/Strings.resx (in the form of the ResXFileCodeGenerator).
//------------------------------------------------------------------------------

namespace Ixvetia.Shared.Resources {
    using System;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ixvetia.Shared.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ConfigurationProfileDefault {
            get {
                return ResourceManager.GetString("ConfigurationProfileDefault", resourceCulture);
            }
        }

        internal static string ProfilesWOWProjectsFolderExampleDefault {
            get {
                return ResourceManager.GetString("ProfilesWOWProjectsFolderExampleDefault", resourceCulture);
            }
        }

        internal static string ProjectConfigurationDirectory {
            get {
                return ResourceManager.GetString("ProjectConfigurationDirectory", resourceCulture);
            }
        }

        internal static string ProjectDataEsriConfigDirectory {
            get {
                return ResourceManager.GetString("ProjectDataEsriConfigDirectory", resourceCulture);
            }
        }

        internal static string ProjectDataEsriConfigOldDirectory {
            get {
                return ResourceManager.GetString("ProjectDataEsriConfigOldDirectory", resourceCulture);
            }
        }

        internal static string WORestUrlPath {
            get {
                return ResourceManager.GetString("WORestUrlPath", resourceCulture);
            }
        }

        internal static string ProfileProjectCombiDescription {
            get {
                return ResourceManager.GetString("ProfileProjectCombiDescription", resourceCulture);
            }
        }

        internal static string WOWebsiteUrl {
            get {
                return ResourceManager.GetString("WOWebsiteUrl", resourceCulture);
            }
        }

        internal static string WOWebsiteUrlDE {
            get {
                return ResourceManager.GetString("WOWebsiteUrlDE", resourceCulture);
            }
        }

        internal static string WebsiteUrl {
            get {
                return ResourceManager.GetString("WebsiteUrl", resourceCulture);
            }
        }

        internal static string WebsiteUrlDE {
            get {
                return ResourceManager.GetString("WebsiteUrlDE", resourceCulture);
            }
        }

        internal static string DocumentationPath {
            get {
                return ResourceManager.GetString("DocumentationPath", resourceCulture);
            }
        }

        internal static string DocumentationPathDE {
            get {
                return ResourceManager.GetString("DocumentationPathDE", resourceCulture);
            }
        }

        internal static string DocumentationPathIXVETIA {
            get {
                return ResourceManager.GetString("DocumentationPathIXVETIA", resourceCulture);
            }
        }

        internal static string DocumentationPathServersideVersions {
            get {
                return ResourceManager.GetString("DocumentationPathServersideVersions", resourceCulture);
            }
        }
    }
}
