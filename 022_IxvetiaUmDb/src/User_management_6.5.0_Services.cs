namespace Ixvetia.UmDb
{
    using Unity;


    /// <summary>
    /// Holds the user-management services. Unity injects them through the [Dependency] properties
    /// after the object is constructed, so every field stays null until the container has built
    /// this object. The property setters assign the given instance directly, with no check, so a
    /// null assigned by hand replaces the injected service. Each property exposes its own backing
    /// field, and a field is changed only by its setter.
    /// </summary>
    public class UserManagementService
    {
        /// <summary>
        /// The injected instance of a <see cref="UserManagementConnection"/> object.
        /// </summary>
        private UserManagementConnection connectionService;
        /// <summary>
        /// The injected instance of the <see cref="UserManagementImportExport"/> object.
        /// </summary>
        private UserManagementImportExport importExportService;
        /// <summary>
        /// The injected instance of the <see cref="UserManagementSynchronisation"/> object.
        /// </summary>
        private UserManagementSynchronisation synchronisationService;
        /// <summary>
        /// The injected instance of the <see cref="UserManagementLayer"/> object.
        /// </summary>
        private UserManagementLayer userManagementLayerService;
        /// <summary>
        /// The injected instance of the <see cref="UserManagementInformation"/> object.
        /// </summary>
        private UserManagementInformation userManagementInformationService;
        /// <summary>
        /// The injected instance of the <see cref="UserManagementStaging"/> object.
        /// </summary>
        private UserManagementStaging userManagementStagingService;
        /// <summary>
        /// Gets or sets the injected instance of a <see cref="UserManagementConnection"/> object.
        /// </summary>
        [Dependency]
        public UserManagementConnection ConnectionService { get => connectionService; set => connectionService = value; }
        /// <summary>
        /// Gets or sets the injected instance of the <see cref="UserManagementImportExport"/> object.
        /// </summary>

        [Dependency]
        public UserManagementImportExport ImportExportService { get => importExportService; set => importExportService = value; }
        /// <summary>
        /// Gets or sets the injected instance of the <see cref="UserManagementSynchronisation"/> object.
        /// </summary>
        [Dependency]
        public UserManagementSynchronisation SynchronisationService { get => synchronisationService; set => synchronisationService = value; }
        /// <summary>
        /// Gets or sets the injected instance of the <see cref="UserManagementLayer"/> object.
        /// </summary>
        [Dependency]
        public UserManagementLayer UserManagementLayerService { get => userManagementLayerService; set => userManagementLayerService = value; }
        /// <summary>
        /// Gets or sets the injected instance of the <see cref="UserManagementInformation"/> object.
        /// </summary>
        [Dependency]
        public UserManagementInformation UserManagementInformationService { get => userManagementInformationService; set => userManagementInformationService = value; }
        /// <summary>
        /// Gets or sets the injected instance of the <see cref="UserManagementStaging"/> object.
        /// </summary>
        [Dependency]
        public UserManagementStaging UserManagementStagingService { get => userManagementStagingService; set => userManagementStagingService = value; }
    }
}
