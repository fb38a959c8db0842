/*
 * Contract for the main shell view model, combining the Caliburn display name, property change
 * notification and view awareness. It holds the Unity container, the configuration profile and
 * shared services such as the file system, notifications, user management, file dialogs and the
 * event aggregator. It also bundles the application settings, profile management, language
 * selection and project commands (open, save, close, activate, deactivate and delete). Each
 * integer setting from ApplicationSettingsTimeOutWCFClient to ApplicationSettingsIsIdleTime, and
 * EnableMultiEdit, is paired with a FontStyle property named after it.
 */
using Caliburn.Micro;

namespace Ixvetia.Standalone.Shell
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;

  using Ixvetia.Shared;
  using Ixvetia.Shared.NotificationService;
  using Ixvetia.Standalone.Component.Project;
  using Ixvetia.Standalone.Events;
  using Ixvetia.Standalone.Shared.Caliburn;
  using Ixvetia.Standalone.Shared.Control;
  using Ixvetia.Standalone.Shared.FileDialogs;
  using Ixvetia.UmDb;
  using System.IO.Abstractions;
  using System.Windows;
  using System.Windows.Threading;

  using Unity;

  using Ixvetia.Standalone.Component.ProjectConfiguration;
  using Ixvetia.Standalone.Component.UmdbSettings;
  using Ixvetia.Standalone.Shell.Services;

  public interface IShellViewModel : IHaveDisplayName, INotifyPropertyChangedEx, INotifyPropertyChanged, IPropertyChangedLamda, IViewAware
  {
    /// <summary>
    /// A concrete, settable UnityContainer rather than the IUnityContainer interface that
    /// IContainerFactory returns.
    /// </summary>
    UnityContainer Container { get; set; }

    bool IsEditAllCommonGroundElementsProject { get; set; }

    bool IsEditProjectTabSelected { get; set; }

    /// <summary>
    /// No setter here; the profile methods further down are the operations this contract offers on
    /// profiles.
    /// </summary>
    ConfigurationProfile ConfigurationProfile { get; }

    string AbsolutePath { get; set; }

    void UpdateIsSelectedProperties();

    string ApplicationAboutVersion { get; }

    void ApplicationMenuClosed();

    void ApplicationMenuOpened();

    void ApplicationSettingsChanged();

    string XsdVersionNumber { get; }

    string ApplicationSettingsConfigurationProfileNameToSave { get; set; }

    void ApplicationSettingsDeleteProfile();

    void ApplicationSettingsExportProfile();

    void ApplicationSettingsExportProfiles();

    /// <summary>
    /// The only integer setting without a companion FontStyle property.
    /// </summary>
    int ApplicationSettingsFilterTextMinimumLengthExpand { get; set; }

    int ApplicationSettingsTimeOutWCFClient { get; set; }

    /// <summary>
    /// Each FontStyle property in this block belongs to the setting declared just before it.
    /// </summary>
    FontStyle ApplicationSettingsTimeOutWCFClientFontStyle { get; set; }

    int ApplicationSettingsTimeOutWCFClientServerManager { get; set; }

    FontStyle ApplicationSettingsTimeOutWCFClientServerManagerFontStyle { get; set; }

      int ApplicationSettingsTimeOutWCFClientRestApi { get; set; }

      FontStyle ApplicationSettingsTimeOutWCFClientRestApiFontStyle { get; set; }

      int ApplicationSettingsTimeOutWCFClientDiscovery { get; set; }

      FontStyle ApplicationSettingsTimeOutWCFClientDiscoveryFontStyle { get; set; }

      int ApplicationSettingsBroadcastWCFClient { get; set; }

    FontStyle ApplicationSettingsBroadcastWCFClientFontStyle { get; set; }

    int ApplicationSettingsRefreshCheckWebOffice { get; set; }

    FontStyle ApplicationSettingsRefreshCheckWebOfficeFontStyle { get; set; }

    int ApplicationSettingsRefreshArcMapConnectorMap { get; set; }

    FontStyle ApplicationSettingsRefreshArcMapConnectorMapFontStyle { get; set; }

    int ApplicationSettingsRefreshArcMapConnectorPro { get; set; }

    FontStyle ApplicationSettingsRefreshArcMapConnectorProFontStyle { get; set; }

    int ApplicationSettingsRefreshArcMapConnectorHttpService { get; set; }

    FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceFontStyle { get; set; }

    int ApplicationSettingsRefreshArcMapConnectorHttpServiceServices { get; set; }

    FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle { get; set; }

    int ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueue { get; set; }

    FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle { get; set; }

    int ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDs { get; set; }

    FontStyle ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle { get; set; }

    int ApplicationSettingsRefreshWCFClientConnectedMap { get; set; }

    FontStyle ApplicationSettingsRefreshWCFClientConnectedMapFontStyle { get; set; }

    int ApplicationSettingsTimeoutWCFClientConnectedMap { get; set; }

    FontStyle ApplicationSettingsTimeoutWCFClientConnectedMapFontStyle { get; set; }

    int ApplicationSettingsIntervalWcfIdleAfterNoRenewServices { get; set; }

    FontStyle ApplicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle { get; set; }

    int ApplicationSettingsIntervalXmlValidationAgainstXsd { get; set; }

    FontStyle ApplicationSettingsIntervalXmlValidationAgainstXsdFontStyle { get; set; }

    bool EnableMultiEdit { get; set; }

    FontStyle EnableMultiEditFontStyle { get; set; }

    int ApplicationSettingsIsIdleTime { get; set; }

    FontStyle ApplicationSettingsIsIdleTimeFontStyle { get; set; }

    void ApplicationSettingsImportProfile();

    string ApplicationSettingsLanguage { get; }

    void ApplicationSettingsLoadProfile();

    string ApplicationSettingsProjectLanguage { get; }

    void ApplicationSettingsRenameProfile();

    void ApplicationSettingsSaveProfile();

    string ApplicationSettingsWOProjectPath { get; }

    string ApplicationSettingsWoUMAWUrl { get; set; }

    string ApplicationSettingsWOUrl { get; set; }

    /// <summary>
    /// The answer arrives through the Action&lt;bool&gt; callback, not as a return value.
    /// </summary>
    void CanClose(Action<bool> callback);

    /// <summary>
    /// Overloaded below by a version that takes the directory path as a string.
    /// </summary>
    void ChangeProjectDirectory();

    void OpenProjectDirectory();

    void ChangeProjectDirectory(string path);

    void ReloadProjectDirectory();

    List<string> ConfigurationProfileNames { get; }

    void DPIChanged();

    FlowDirection FlowDirection { get; }

    /// <summary>
    /// Declared directly; the inheritance list of this interface names no event handler interface.
    /// </summary>
    void Handle(Event message);

    /// <summary>
    /// Takes the path, whether to save after opening, and whether a common project triggered the
    /// open.
    /// </summary>
    void InitWithLoadProject(string absolutePath, bool autoSaveAfterOpen, bool isOpenedByCommonProject);

    bool IsApplicationMenuOpened { get; set; }

    bool IsApplicationSettingsDebugMode { get; set; }

    bool IsConnectorsConnectToDifferentUsernames { get; set; }

    bool IsApplicationSettingsUseTechnicalFieldNameInsteadAlias { get; set; }

    bool IsRibbonMenuMinimized { get; set; }

    bool IsApplicationSettingsWOProjectPathValid { get; set; }

    /// <summary>
    /// Application and project languages are separate: this method pairs with Languages, while
    /// ProjectLanguagenChanged pairs with ProjectLanguages.
    /// </summary>
    void LanguagenChanged(string newLanguage);

    List<string> Languages { get; }

    ProjectViewModel OpenedProject { get; set; }

    void OpenProject();

    /// <summary>
    /// Unlike the parameterless overload, this one takes the path plus flags for auto-mapping and
    /// auto-saving on load and for an open triggered by a common project.
    /// </summary>
    void OpenProject(string absolutePath, bool autoMapWhenLoaded, bool autoSaveWhenLoaded, bool isOpenedByCommonProject);

    void OpenProjectCustom();

    /// <summary>
    /// alwaysClose defaults to false, so a plain call passes false.
    /// </summary>
    void ProjectCloseClicked(bool alwaysClose = false);

    void ProjectClosed();

    void DeleteProject();

    void DeactivateProjects();

    void ActivateProjects();

    void ProjectActivationDeactivationClicked();

    void ProjectLanguagenChanged(string newLanguage);

    List<string> ProjectLanguages { get; }

    void ProjectLoadedByProjectViewModel();

    void ProjectSaveAsClicked();

    void ProjectSaveClicked();

    /// <summary>
    /// An ObservableCollection, so a bound list is notified when items are added or removed.
    /// </summary>
    ObservableCollection<Model.ProjectItem> ProjectsToOpen { get; }

    string SelectedConfigurationProfileName { get; set; }

    bool IsCanOpenMultiProjects { get; }

    /// <summary>
    /// As with the user management password, no password property is exposed; the value is set only
    /// from a password-changed event.
    /// </summary>
    void SetApplicationSettingsWOAdminPassword(PasswordChangedEventArgs e);

    Ixvetia.Standalone.Shell.Services.ShellManagerService ShellManagerService { get; set; }

    void UpdateDisplayName();

    int WindowId { get; }

    /// <summary>
    /// Typed as the System.IO.Abstractions IFileSystem, so another implementation can stand in for
    /// the real file system.
    /// </summary>
    IFileSystem FileSystem { get; }

    INotificationService NotificationService { get; }

    UserManagementService UserManagementService { get; }

    IFileDialogsService FileDialogsService { get; }

    UmdbSettingsViewModel UmdbSettingsViewModel { get; }

    bool IsCanSelectMultiProjects { get; }

    IEventAggregator EventAggregator { get; }

    /// <summary>
    /// Returns a bool; max defaults to 60000 when left out.
    /// </summary>
    bool ApplicationSettingsWOProjectPathLoadedWait(int max = 60000);

    /// <summary>
    /// Separate load notifications for a common-ground project and for a regular project.
    /// </summary>
    void OnCommonGroundProjectLoaded();

    void OnProjectLoaded();
  }
}
