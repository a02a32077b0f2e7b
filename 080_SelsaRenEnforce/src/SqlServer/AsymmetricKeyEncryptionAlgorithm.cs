/*
 * RSA key length of an asymmetric key; Unknown is -1 and Rsa512 is zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum AsymmetricKeyEncryptionAlgorithm
    {
        Unknown = -1,
        Rsa512  = 0,
        Rsa1024 = 1,
        Rsa2048 = 2,
        Rsa3072 = 3,
        Rsa4096 = 4
    }
}
