namespace Ixvetia.Shared.HttpService.Authentification
{
    /// <summary>
    /// Authentification of a http request. This base type sends the process's default credentials;
    /// Basic and Digest send Username and Password.
    /// </summary>
    public class DefaultHttpAuthentification
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
