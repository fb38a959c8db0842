namespace Ixvetia.XmlModel
{
    /// <summary>
    /// The credentials of the Windows (NTLM) user that requests run as when no stored user applies.
    /// </summary>
    internal static class IXVETIACoreHttpClient
    {
        /// <summary>The current user as DOMAIN\user.</summary>
        internal static string EncodeNTLMString()
        {
            return System.Environment.UserDomainName + "\\" + System.Environment.UserName;
        }
    }
}
