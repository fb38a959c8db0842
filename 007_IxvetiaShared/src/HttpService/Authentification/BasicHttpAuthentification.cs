namespace Ixvetia.Shared.HttpService.Authentification
{
    /// <summary>
    /// Basic authentification: the request sends Username and Password.
    /// </summary>
    public class BasicHttpAuthentification : DefaultHttpAuthentification
    {
    }
}
