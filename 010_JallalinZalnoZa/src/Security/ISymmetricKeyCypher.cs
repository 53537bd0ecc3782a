/*
 * Symmetric cipher contract: set a text key, then encrypt or decrypt byte arrays.
 */
namespace Jallalin.ZalnoZa.Security
{
    internal interface ISymmetricKeyCypher
    {
        void SetKey(string key);
        byte[] Encrypt(byte[] decryptedBytes);
        byte[] Decrypt(byte[] encryptedBytes);
    }
}
