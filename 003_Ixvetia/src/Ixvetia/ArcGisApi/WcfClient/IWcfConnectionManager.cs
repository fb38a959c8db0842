using System;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient
{
    using Ixvetia.Shared.Enums;

    /// <summary>
    /// A class, containing management methods and events.
    /// </summary>
    public interface IWcfConnectionManager
    {
        #region Properties
        /// <summary>
        /// Get-only, so callers use the instance the manager exposes and cannot swap it out.
        /// </summary>
        WcfConnectionManagerCommands WcfConnectionManagerCommands { get; }

        /// <summary>
        /// Gets or sets a boolean whether updating periodically is running.
        /// To start or stop the updating by this property is not allowed. Use
        /// <see cref="IMonitor.UpdatePeriodically(bool)"/> instead.
        /// </summary>
        bool UpdatePeriodicallyRunning { get; set; }
        #endregion

        /// <summary>
        /// Occurs when a wcf connection's status has changed.
        /// </summary>
        event WcfConnectionManager.WcfStatusEventHandler WcfClientStatusChanged;

        /// <summary>
        /// Occurs when the monitor invokes a wcf event (different from wcf status).
        /// </summary>
        event WcfConnectionManager.WcfStreamHandler WcfDuplexServiceEvent;

        /// <summary>
        /// Occurs when the monitor wants to send debug information to the <see cref="IIxvetiaSender"/>.
        /// </summary>
        event System.Action<string> WcfDebugInformationChanged;

        #region Methods
        /// <summary>
        /// Returns the first not busy connection with the given ConnectorType. If no connector with this type is
        /// available, null is returned.
        /// </summary>
        /// <returns>The first not-busy connection</returns>
        IWcfConnection GetAvailableConnection(Guid id);

        /// <summary>
        /// Gets all available <see cref="IWcfConnection"/> instances.
        /// </summary>
        /// <returns>A list of all available <see cref="IWcfConnection"/> instances</returns>
        System.Collections.Generic.List<IWcfConnection> GetAvailableConnections();

        /// <summary>
        /// Returns the connection with the given InstanceGuid. If there is no connection with the given InstanceGuid,
        /// null is returned.
        /// </summary>
        /// <returns>The found connection</returns>
        IWcfConnection GetHttpConnection(Guid httpInstanceId, int retries = 3);

        /// <summary>
        /// Handles the event of a wcf status change (e. g. change from running to stopped).
        /// </summary>
        /// <param name="sender">The event's sender</param>
        /// <param name="e">Additional event parameters</param>
        void OnWcfClientStatusChanged(IWcfConnection sender, WcfStatusEventArgs e);

        /// <summary>
        /// Initializes the connections' immunity status, registers for the connections' wcf status change event and
        /// sets the debugging object for each connection.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the connection monitor. Do not start the monitor using this method. Use 'Start()' instead.
        /// </summary>
        void Stop();

        /// <summary>
        /// Invokes a wcf event on each <see cref="IWcfConnection"/> that has no special sender to this <see cref="Event"/>
        /// </summary>
        /// <param name="wcfEvent">The event which should be send</param>
        void InvokeEvent(WcfEvent wcfEvent);

        /// <summary>
        /// Invokes a wcf event on each <see cref="IWcfConnection"/> that has no special sender to this <see cref="Event"/>
        /// </summary>
        /// <param name="wcfEvent">The event which should be send</param>
        Task InvokeEventAsync(WcfEvent wcfEvent);
        #endregion
    }
}
