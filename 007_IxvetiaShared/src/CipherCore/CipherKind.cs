namespace Ixvetia.Shared.CipherCore
{
    /// <summary>
    /// Cipher used by StringCipher: TRY is Triple DES (older stored values), AES the default.
    /// </summary>
    internal enum CipherKind
    {
        TRY,
        AES
    }
}
