/*
 * Symmetric key cipher; RC2 is zero, and the three AES sizes are five through seven.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum SymmetricKeyEncryptionAlgorithm
    {
        Aes128 = 5,
        Aes192 = 6,
        Aes256 = 7,
        Des = 2,
        DesX = 4,
        RC2 = 0,
        RC4 = 1,
        TripleDes = 3
    }
}
