using System;
using System.Threading.Tasks;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;

namespace Ixvetia.WebOffice
{
    /// <summary>
    /// IBribeRoService defines a Service for contacting a WebOffice administration server.
    /// </summary>
    public interface IBribeRoService
    {
        /// <summary>StatusChanged Event</summary>
        event Action<bool, bool> StatusChangedEvent;

        /// <summary>Configuration profile</summary>
        ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>Http service</summary>
        IHttpService HttpService { get; set; }

        /// <summary>
        /// Test if admin service is online
        /// </summary>
        Task<bool> TestIsOnlineAsync();

        /// <summary>
        /// True when the last login reached the server and it rejected the login
        /// </summary>
        bool IsLoginRejected { get; }

        /// <summary>
        /// Test if admin service is online
        /// </summary>
        bool TestIsOnline();

        /// <summary>
        /// Load the project list
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <param name="statusCallback">Status</param>
        Task<HttpResult> LoadProjectList(string sessionId, Action<string, bool> statusCallback = null);

        /// <summary>
        /// Tries to login
        /// </summary>
        /// <param name="retries">retries</param>
        /// <param name="statusCallback">Status</param>
        Task<HttpResult> LoginAsync(int retries, Action<string, bool> statusCallback = null);

        /// <summary>
        /// Publishes the current application
        /// </summary>
        /// <param name="projectId">projectId</param>
        /// <param name="statusCallback">Status</param>
        Task<HttpResult> PublishApplication(String projectId, Action<string, bool> statusCallback = null);

        /// <summary>
        /// Reloads the application
        /// </summary>
        /// <param name="statusCallback">Status</param>
        Task<HttpResult> ReloadApplication(Action<string, bool> statusCallback = null);

        /// <summary>
        /// Timeout
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Show browser view
        /// </summary>
        bool ShowBribeRoInBrowser();

        /// <summary>
        /// Returns preview url
        /// </summary>
        /// <param name="serviceUrl">service url</param>
        /// <param name="serverUrl">preview url</param>
        /// <param name="serviceUsername">username</param>
        /// <param name="servicePassword">password</param>
        string GetPreviewUrl(String serviceUrl, String serverUrl, String serviceUsername, String servicePassword);
    }
}
