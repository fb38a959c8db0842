using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference;
using System;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient
{
    using System;
    using Ixvetia.Shared.Enums;

    /// <inheritdoc/>
    public interface IWcfConnection
    {
        #region Properties
        /// <summary>
        /// Gets or sets the connection's connector type.
        /// </summary>
        ConnectorType? ConnectorType { get; set; }

        /// <summary>
        /// Gets or sets the connection's instance GUID.
        /// </summary>
        Guid InstanceGuid { get; set; }

        /// <summary>
        /// Gets the current running state of the monitor thread.
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// Gets or sets the connection's address (url).
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Gets the connection's current username.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Gets a value indicating whether the service discovery event has not been fired for some time.
        /// </summary>
        bool IsOutdatedServiceDiscovery { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a new connection of type 'DuplexServiceClient'.
        /// </summary>
        /// <returns>The new <see cref="DuplexServiceClient"/> connection</returns>
        DuplexServiceClient GetNewDuplexServiceClient();

        /// <summary>
        /// Gets a new connection of type 'MapServiceClient'.
        /// </summary>
        /// <returns>The new <see cref="MapServiceClient"/> connection</returns>
        MapServiceClient GetNewMapServiceClient(TimeSpan? sendingTimeout = null);

        /// <summary>
        /// Gets a new connection of type 'ServiceManagerServiceClient'.
        /// </summary>
        /// <returns>The new <see cref="ServiceManagerServiceClient"/> connection</returns>
        ServiceManagerServiceClient GetNewServiceManagerServiceClient();

        /// <summary>
        /// Control periodically updates. The thread calls 'Ping' on the idle services after given amount of time.
        /// </summary>
        /// <param name="running">Running state.</param>
        void UpdatePeriodically(bool running);

        /// <summary>
        /// Records that a service discovery event arrived; IsOutdatedServiceDiscovery reports true
        /// once this has not been called for some time.
        /// </summary>
        void GotServiceDiscoveryEvent();
        #endregion
    }
}
