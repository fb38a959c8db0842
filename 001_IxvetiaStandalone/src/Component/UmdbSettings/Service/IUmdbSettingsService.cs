/*
 * Contract for the user management database settings. It holds the selected database type, the
 * database name, server file or TNS, the username and the synchronisation flags. Its methods pick
 * a database file, validate the settings, and create or stop the connection. The selected type is
 * available both as a string and as a nullable UmDbType.
 */
using System.Collections.Generic;

using Ixvetia.Shared.Enums;
using Ixvetia.Standalone.Shared.Control;

namespace Ixvetia.Standalone.Component.UmdbSettings.Service
{
  public interface IUmdbSettingsService
  {
    #region Public Properties

    string ApplicationSettingsSelectedUMDBType { get; }

    string ApplicationSettingsUMDatabase { get; set; }

    List<string> ApplicationSettingsUMDBTypes { get; }

    string UmdbDllVersion { get; }

    string ApplicationSettingsUMServerFileOrTNS { get; set; }

    string ApplicationSettingsUMUsername { get; set; }

    bool IsApplicationSettingsUmSynchronise { get; set; }

    /// <summary>
    /// This contract has no password setter: the password changes only through
    /// SetApplicationSettingsUMPassword, and the empty check is a separate property.
    /// </summary>
    string ApplicationSettingsUMPassword { get; }

    bool IsApplicationSettingsUMPasswordEmpty { get; }

    UmDbType? ApplicationSettingsSelectedUMDBTypeEnum { get; }

    bool IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }
    #endregion Public Properties

    #region Public Methods

    void ApplicationSettingsCreateUMDBConnection();

    void ApplicationSettingsSelectUMDBFile();

    void ApplicationSettingsStopUMDBConnection();

    /// <summary>
    /// Unlike ApplicationSettingsCreateUMDBConnection, this overload-like variant takes switches
    /// for the mouse icon and for a warning about several services sharing one name.
    /// </summary>
    void CreateUMDBConnection(bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName);

    void SetApplicationSettingsUMPassword(PasswordChangedEventArgs e);

    void UMDBTypeChanged(string type);

    bool ValidateUMDBSettings(bool showMessage);
    #endregion Public Methods

    bool IsUserManagementRunning { get; }
    string UmdbVersion { get; set; }
    void UpdateProperties();
  }
}
