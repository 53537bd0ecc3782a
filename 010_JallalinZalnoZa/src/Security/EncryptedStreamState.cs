/*
 * Stages of an encrypted stream, from unencrypted through authenticating and encrypted to closed.
 */
namespace Jallalin.ZalnoZa.Security
{
    internal enum EncryptedStreamState
    {
        Unencrypted,
        Authenticating,
        Encrypted,
        Closed
    }
}
