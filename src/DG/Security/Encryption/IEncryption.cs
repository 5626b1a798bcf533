/*
 * Contract for password-based string encryption, where TryDescrypt reports success through a bool.
 */
namespace DG.Security.Encryption
{
    public interface IEncryption
    {
        string Encrypt(string plainText, string password);
        bool TryDescrypt(string cipherText, string password, out string plainText);
    }
}
