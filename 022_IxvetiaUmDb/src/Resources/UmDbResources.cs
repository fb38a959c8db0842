/*
 * Looks up localized strings from the UmDbResources resource set in this assembly, through one
 * lazily created ResourceManager and one static accessor per key. Each accessor calls GetString
 * with the optional Culture override. When Culture is null, the ResourceManager falls back to the
 * current thread's UI culture. Callers in this document use the strings as log formats, exception
 * messages and the pieces of BaseMap.ToString.
 */
namespace Ixvetia.UmDb.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UmDbResources {
        
        /// <summary>
        /// Created on first access to ResourceManager and reused afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null unless Culture is assigned; assigning it changes the language of every later lookup
        /// made through this class.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UmDbResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The first read creates the manager for the base name
                // Ixvetia.UmDb.Resources.UmDbResources in this type's assembly and caches it, and
                // later reads return the cached instance. Two threads reading at once can each
                // create one, and the last assignment stays.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixvetia.UmDb.Resources." +
                            "UmDbResources", typeof(UmDbResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each accessor reads its key at call time, so a Culture change takes effect on the next
        /// call. GetString returns null for a key found in no resource set searched.
        /// </summary>
        internal static string UserManagement_Info7() {
            return ResourceManager.GetString("UserManagement_Info7", resourceCulture);
        }
        
        internal static string UmDbException_UmDb_Service_not_initialized() {
            return ResourceManager.GetString("UmDbException_UmDb_Service_not_initialized", resourceCulture);
        }
        
        internal static string UserManagement_Info4() {
            return ResourceManager.GetString("UserManagement_Info4", resourceCulture);
        }
        
        internal static string UserManagement_Info_start_syncronisation() {
            return ResourceManager.GetString("UserManagement_Info_start_syncronisation", resourceCulture);
        }
        
        internal static string MapServices_ProjectOverwriteCheck_HasArchiveXmlProjectExtentChange() {
            // Filled in SetProjectFilterHasChanges with the connection text, the changes value and
            // the isFullExtent value.
            return ResourceManager.GetString("MapServices_ProjectOverwriteCheck_HasArchiveXmlProjectExtentChange", resourceCulture);
        }
        
        internal static string UserManagement_Info_synchro_user() {
            return ResourceManager.GetString("UserManagement_Info_synchro_user", resourceCulture);
        }
        
        internal static string UserManagement_Info_export_file() {
            return ResourceManager.GetString("UserManagement_Info_export_file", resourceCulture);
        }
        
        internal static string UserManagement_Info_export_file_result() {
            return ResourceManager.GetString("UserManagement_Info_export_file_result", resourceCulture);
        }
        
        internal static string UserManagement_Info_import_xml_file() {
            return ResourceManager.GetString("UserManagement_Info_import_xml_file", resourceCulture);
        }
        
        internal static string UserManagement_Info_import_xml_file_result() {
            return ResourceManager.GetString("UserManagement_Info_import_xml_file_result", resourceCulture);
        }
        
        internal static string BaseMap_Permissions_Separator() {
            // BaseMap.ToString uses this both between formatted permissions and before the first
            // one.
            return ResourceManager.GetString("BaseMap_Permissions_Separator", resourceCulture);
        }
        
        internal static string BaseMap_Permission_Format() {
            // Receives five arguments in BaseMap.ToString: the permission GUID, the group name,
            // the joined associated users, the joined not-associated users and the restrict flag.
            return ResourceManager.GetString("BaseMap_Permission_Format", resourceCulture);
        }
        
        internal static string BaseMap_Users_Separator() {
            // Joins user names inside one permission, once for associated users and once for
            // not-associated ones.
            return ResourceManager.GetString("BaseMap_Users_Separator", resourceCulture);
        }
        
        internal static string BaseMap_Guid() {
            return ResourceManager.GetString("BaseMap_Guid", resourceCulture);
        }
        
        internal static string BaseMap_Name() {
            return ResourceManager.GetString("BaseMap_Name", resourceCulture);
        }
        
        internal static string BaseMap_Description() {
            return ResourceManager.GetString("BaseMap_Description", resourceCulture);
        }
        
        internal static string Empty() {
            // Appended by BaseMap.ToString in place of the permission list when no permission text
            // was produced.
            return ResourceManager.GetString("Empty", resourceCulture);
        }
    }
}
