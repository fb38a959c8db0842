/*
 * Error codes used only inside this assembly's cipher code.
 */
namespace Ixvetia.Shared.CipherCore
{
    internal enum CryptoErrorCode
    {
        OperationFailed,
        InvalidInput
    }
}
