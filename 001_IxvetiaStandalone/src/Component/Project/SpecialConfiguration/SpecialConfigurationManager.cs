using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.Project;
using System.Collections.Generic;
using System.IO;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.SpecialConfiguration
{
    /// <summary>
    /// manages the 4 special configurations openable via Ribbon (Application, esriresource, Mobile+ or PlanningInformation)
    /// </summary>
    public class SpecialConfigurationManager
    {
        #region Members

        /// <summary>
        /// Shared instance of <see cref="ProjectService"/>
        /// </summary>
        private ProjectService _ProjectService;

        /// <summary>
        /// opened configurations (Key = Path, Value = TreeViewItem)
        /// </summary>
        private Dictionary<string, XmlTreeViewModel> _openedConfigurations = new Dictionary<string, XmlTreeViewModel>();
        #endregion
        #region SpecialConfigManager
        /// <summary>
        /// Builds the instance
        /// </summary>
        /// <param name="projectService">Shared instance of <see cref="ProjectService"/></param>
        public SpecialConfigurationManager(ProjectService projectService)
        {
            // The dictionary is always empty on a freshly constructed instance, so this clear
            // under the lock changes nothing on its own; the lock object is the dictionary itself,
            // shared by every locked method below.
            _ProjectService = projectService;
            lock (_openedConfigurations)
            {
                _openedConfigurations.Clear();
            }
        }
        #endregion
        #region PublicMethods
        /// <summary>
        /// checks if a special configuration is loaded
        /// </summary>
        /// <param name="path">the path of the special configuration file</param>
        /// <returns>True if loaded else false</returns>
        public bool IsSpecialConfigurationLoaded(string path)
        {
            lock (_openedConfigurations)
            {
                // A null path means "not loaded" rather than an exception, because
                // Dictionary.ContainsKey throws on a null key. The Mobile+ path is null whenever
                // no file can be derived.
                return path != null && _openedConfigurations.ContainsKey(path);
            }

        }

        /// <summary>
        /// checks if the esriresourceproxy configuration is loaded
        /// </summary>
        /// <returns>True if loaded else false</returns>
        public bool IsEsriResourceProxyConfigurationLoaded()
        {
            // The lookup key is the profile path as it stands, so a path spelled differently
            // (case, separators) counts as not loaded.
            return this.IsSpecialConfigurationLoaded(_ProjectService.ConfigurationProfile.WOEsriProxyConfigurationPath);
        }

        /// <summary>
        /// checks if the PlanningInformation configuration is loaded
        /// </summary>
        /// <returns>True if loaded else false</returns>
        public bool IsPlanningInformationConfigurationLoaded()
        {
            return this.IsSpecialConfigurationLoaded(_ProjectService.ConfigurationProfile.PlanningInformationConfigurationFile);
        }

        /// <summary>
        /// checks if the application configuration is loaded
        /// </summary>
        /// <returns>True if loaded else false</returns>
        public bool IsApplicationConfigTreeViewLoaded()
        {
            return this.IsSpecialConfigurationLoaded(_ProjectService.ConfigurationProfile.WOApplicationConfigurationPath);
        }

        /// <summary>
        /// checks if the MobilePlusProject is loaded
        /// </summary>
        /// <param name="windowId">probjectConfigurationWindowId</param>
        /// <returns>True if loaded else false</returns>
        public bool IsMobilePlusConfigurationLoaded(int windowId)
        {
            // The Mobile+ path depends on the window's project file, so the answer differs per
            // window id.
            return this.IsSpecialConfigurationLoaded(this.GetMobilePlusPath(windowId));
        }

        /// <summary>
        /// checks if the application configuration os the esriresourceproxy configuration is open
        /// </summary>
        /// <param name="activeItem">The active item of this window</param>
        public bool IsApplicationConfigOrEsriResourceProxyConfigOpen(object activeItem)
        {
            // True for any tree view with a project configuration that is not a Bralemex project
            // configuration, so it covers all special configurations and not only the two in the
            // name.
            return activeItem is XmlTreeViewModel && (activeItem as XmlTreeViewModel).ProjectConfig != null && !(activeItem as XmlTreeViewModel).ProjectConfig.IsBralemexProjectConfiguration;
        }

        /// <summary>
        /// Opens a special configuration
        /// </summary>
        /// <param name="path">the path of the special configuration file</param>
        /// <param name="viewModel">the treeView of the file</param>
        public void OpenSpecialConfiguration(string path, XmlTreeViewModel viewModel)
        {
            // Keyed by path, so each file has at most one view model; reopening a path replaces
            // the stored one rather than adding a second.
            lock (_openedConfigurations)
            {
                // open new special config
                if (!_openedConfigurations.ContainsKey(path))
                {
                    _openedConfigurations.Add(path, viewModel);
                }
                // apply new version to opened special config
                else
                {
                    _openedConfigurations[path] = viewModel;
                }
            }
        }

        /// <summary>
        /// Closes a special configuration
        /// </summary>
        /// <param name="path">the path of the special configuration file</param>
        public void CloseSpecialConfiguration(string path)
        {
            lock (_openedConfigurations)
            {
                // Removing a path that is not stored is a no-op and does not throw.
                _openedConfigurations.Remove(path);
            }

        }

        /// <summary>
        /// Marks the loaded app- or esri config as "without changes"
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        public void ClearApplicationConfigOrEsriResourceProxyConfigChanges(int windowId)
        {
            // Each loaded check comes before its getter so that an unloaded configuration is never
            // generated just to clear its flag.
            if (IsApplicationConfigTreeViewLoaded())
            {
                this.GetApplicationConfigTreeView().HasChanges = false;
            }
            if (IsEsriResourceProxyConfigurationLoaded())
            {
                this.GetEsriResourceProxyConfiguration().HasChanges = false;
            }
            if (IsMobilePlusConfigurationLoaded(windowId))
            {
                this.GetMobilePlusConfiguration(windowId).HasChanges = false;
            }
            if (IsPlanningInformationConfigurationLoaded())
            {
                this.GetPlanningInformationConfiguration().HasChanges = false;
            }
        }

        /// <summary>
        /// checks if the application config or esriresourceproxy config or mobileplus config has changes
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        /// <returns>True if it has changes else false</returns>
        public bool HasApplicationConfigOrEsriResourceProxyConfigChanges(int windowId)
        {
            // The checks stop once one configuration reports changes; later getters are not called
            // after that.
            bool hasChanges = false;
            hasChanges = HasApplicationConfigurationChanges(hasChanges);
            if (!hasChanges && IsEsriResourceProxyConfigurationLoaded())
            {
                // The null-conditional keeps a failed load, where the getter returns null,
                // counting as "no changes".
                hasChanges = hasChanges || (this.GetEsriResourceProxyConfiguration()?.HasChanges ?? false);
            }
            if (!hasChanges && IsMobilePlusConfigurationLoaded(windowId))
            {
                hasChanges = hasChanges || (this.GetMobilePlusConfiguration(windowId)?.HasChanges ?? false);
            }
            if (!hasChanges && IsPlanningInformationConfigurationLoaded())
            {
                hasChanges = hasChanges || (this.GetPlanningInformationConfiguration()?.HasChanges ?? false);
            }
            return hasChanges;
        }

        /// <summary>
        /// checks if the loaded application config has changes
        /// </summary>              
        /// <param name="hasChanges">controlls the HasChanges status</param>
        /// <returns>True if it has changes else false</returns>
        public bool HasApplicationConfigurationChanges(bool hasChanges = false)
        {
            // The incoming flag is ORed in, so passing true always returns true.
            if (IsApplicationConfigTreeViewLoaded())
            {
                hasChanges = hasChanges || (this.GetApplicationConfigTreeView()?.HasChanges ?? false);
            }
            return hasChanges;
        }

        /// <summary>
        /// returns openned application config xml or creates and opens one <br/>
        /// </summary>
        /// <param name="projectConfigurationWindowId">Window id of the opening window</param>
        /// <param name="reloadChildren">identifies if child configs should be reloaded<br/>
        ///                              it is usefull on reloading filled configs or project files<br/>
        ///                              of projects or activebralemex with are already loaded</param>
        /// <returns>application config xml file</returns>
        public XmlTreeViewModel GetApplicationConfigTreeView(int? projectConfigurationWindowId = null, bool reloadChildren = true)
        {
            // A missing service, profile or path returns null before anything is cached or
            // generated.
            string applicationConfigTreeConfigPath = _ProjectService?.ConfigurationProfile?.WOApplicationConfigurationPath;
            if (string.IsNullOrEmpty(applicationConfigTreeConfigPath))
            {
                return null;
            }
            // This lookup and the one below run without the lock; only OpenSpecialConfiguration
            // takes it.
            if (_openedConfigurations.ContainsKey(applicationConfigTreeConfigPath))
            {
                return _openedConfigurations[applicationConfigTreeConfigPath];
            }
            // The -1 id here, -2 for the proxy, -3 for Mobile+ and -4 for planning information
            // tell the four special tree views apart. Only this call passes the window id and
            // reloadChildren on.
            XmlTreeViewModel viewModel = _ProjectService.GenerateSpecialTreeView(_ProjectService.ConfigurationProfile.WOApplicationConfigurationPath, "RIBBONBAR_WO_TAB_COMMON_GROUP_APPLICATION_CONFIGURATION", -1, "PROJECT_LOAD_FAILED_APPLICATIONCONFIG_TITLE", projectConfigurationWindowId, reloadChildren);
            // A failed load is not cached, so the next call tries to generate the view again.
            if (viewModel != null)
            {
                OpenSpecialConfiguration(applicationConfigTreeConfigPath, viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// returns openned esriresourceproxy config xml or creates and opens one
        /// </summary>
        /// <returns>esriresourceproxy config xml file</returns>
        public XmlTreeViewModel GetEsriResourceProxyConfiguration()
        {
            string esriResourceProxyConfigPath = _ProjectService?.ConfigurationProfile?.WOEsriProxyConfigurationPath;
            if (string.IsNullOrEmpty(esriResourceProxyConfigPath))
            {
                return null;
            }
            if (_openedConfigurations.ContainsKey(esriResourceProxyConfigPath))
            {
                return _openedConfigurations[esriResourceProxyConfigPath];
            }
            XmlTreeViewModel viewModel = _ProjectService.GenerateSpecialTreeView(_ProjectService.ConfigurationProfile.WOEsriProxyConfigurationPath, "RIBBONBAR_WO_TAB_COMMON_GROUP_FLEXJSRESOURCEPROXY_CONFIGURATION", -2, "PROJECT_LOAD_FAILED_ESRIPROXYCONFIGURATION_TITLE");
            if (viewModel != null)
            {
                OpenSpecialConfiguration(esriResourceProxyConfigPath, viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// returns openned planning information config xml or creates and opens one
        /// </summary>
        /// <returns>planning information config xml file</returns>
        public XmlTreeViewModel GetPlanningInformationConfiguration()
        {
            string planningInformationConfigurationFile = _ProjectService?.ConfigurationProfile?.PlanningInformationConfigurationFile;
            if (string.IsNullOrEmpty(planningInformationConfigurationFile))
            {
                return null;
            }
            if (_openedConfigurations.ContainsKey(planningInformationConfigurationFile))
            {
                return _openedConfigurations[planningInformationConfigurationFile];
            }
            XmlTreeViewModel viewModel = _ProjectService.GenerateSpecialTreeView(_ProjectService.ConfigurationProfile.PlanningInformationConfigurationFile, "RIBBONBAR_WO_TAB_COMMON_GROUP_PLANNINGINFORMATION_CONFIGURATION", -4, "PROJECT_LOAD_FAILED_PLANNINGINFORMATION_TITLE");
            if (viewModel != null)
            {
                OpenSpecialConfiguration(planningInformationConfigurationFile, viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// gets the path of the mobile plue file for the opened project or acvtive bralemex
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        /// <returns>path of the mobile plus file</returns>
        public string GetMobilePlusPath(int windowId)
        {
            // Null when the window has no tree view, or when the Mobile+ folder is unset or does
            // not exist on disk.
            if (_ProjectService.GetTreeViewModel(windowId) == null || string.IsNullOrEmpty(_ProjectService.ConfigurationProfile.MobilePlusProjectPath) || !Directory.Exists(_ProjectService.ConfigurationProfile.MobilePlusProjectPath))
            {
                return null;
            }
            // The file name is lower-cased before the replace, so an upper-case ".XML" still
            // matches. Example: "Town.XML" becomes "town.moproj".
            var res = Path.GetFileName(_ProjectService.GetTreeViewModel(windowId).FilePath).ToLower().Replace(".xml", ".moproj");
            // A project file without ".xml" in its name gets no Mobile+ file. The returned name is
            // always lower case.
            if (!res.EndsWith(".moproj"))
            {
                return null;
            }
            // The Mobile+ file need not exist; only its folder was checked.
            res = Path.Combine(_ProjectService.ConfigurationProfile.MobilePlusProjectPath, res);
            return res;
        }
        /// <summary>
        /// returns openned mobile plus config xml or creates and opens one
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        /// <returns>mobile plus config xml file</returns>
        public XmlTreeViewModel GetMobilePlusConfiguration(int windowId)
        {
            string mobilePlusPath = GetMobilePlusPath(windowId);
            if (string.IsNullOrEmpty(mobilePlusPath))
            {
                return null;
            }
            if (_openedConfigurations.ContainsKey(mobilePlusPath))
            {
                return _openedConfigurations[mobilePlusPath];
            }
            XmlTreeViewModel viewModel = _ProjectService.GenerateSpecialTreeView(mobilePlusPath, "RIBBONBAR_WO_TAB_MOBILEPLUS_GROUP_MOBILEPLUS", -3, "PROJECT_LOAD_FAILED_MOBILEPLUS_TITLE");
            if (viewModel != null)
            {
                OpenSpecialConfiguration(mobilePlusPath, viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// checks if a tab is a special configuration
        /// </summary>
        /// <param name="type">type of the opened window</param>
        /// <returns>True if it is a special one else false</returns>
        public static bool IsSpecialConfiguration(ProjectconfigurationType type)
        {
            // Planning information is not listed here, although the manager handles it like the
            // other three.
            return type == ProjectconfigurationType.ApplicationConfiguration || type == ProjectconfigurationType.EsriProxyConfiguration || type == ProjectconfigurationType.MobilePlusConfiguration;
        }
        
        /// <summary>
        /// gets any opened ProjectConfiguration e.g. Application
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        public XmlTreeViewModel GetSpecialConfigurationLoaded(int windowId)
        {            
            // The first loaded configuration wins, in the order application, proxy, Mobile+,
            // planning information.
            if (IsApplicationConfigTreeViewLoaded())
            {
                return GetApplicationConfigTreeView();
            }
            if (IsEsriResourceProxyConfigurationLoaded())
            {
                return GetEsriResourceProxyConfiguration();
            }
            if (IsMobilePlusConfigurationLoaded(windowId))
            {
                return GetMobilePlusConfiguration(windowId);
            }
            if (IsPlanningInformationConfigurationLoaded())
            {
                return GetPlanningInformationConfiguration();
            }
            return null;
        }

        /// <summary>
        /// gets all openend special configurations
        /// </summary>
        /// <param name="windowId">projectConfigurationWindowId</param>
        public List<XmlTreeViewModel> GetLoadedSpecialConfigurations(int windowId)
        {
            // The list keeps that same order. Each getter is called again for the add, so it
            // returns the stored instance.
            List<XmlTreeViewModel> res = new List<XmlTreeViewModel>();
            if (IsApplicationConfigTreeViewLoaded())
            {
                if (GetApplicationConfigTreeView() != null)
                {
                    res.Add(GetApplicationConfigTreeView());
                }
            }
            if (IsEsriResourceProxyConfigurationLoaded())
            {
                if (GetEsriResourceProxyConfiguration() != null)
                {
                    res.Add(GetEsriResourceProxyConfiguration());
                }
            }
            if (IsMobilePlusConfigurationLoaded(windowId))
            {
                if (GetMobilePlusConfiguration(windowId) != null)
                {
                    res.Add(GetMobilePlusConfiguration(windowId));
                }
            }
            if (IsPlanningInformationConfigurationLoaded())
            {
                if (GetPlanningInformationConfiguration() != null)
                {
                    res.Add(GetPlanningInformationConfiguration());
                }
            }
            return res;
        }

        #endregion
    }
}
