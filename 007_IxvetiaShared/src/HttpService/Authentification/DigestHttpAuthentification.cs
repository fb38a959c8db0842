namespace Ixvetia.Shared.HttpService.Authentification
{
    /// <summary>
    /// Digest authentification: the request sends Username and Password.
    /// </summary>
    public class DigestHttpAuthentification : DefaultHttpAuthentification
    {
    }
}
