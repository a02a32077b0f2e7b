/*
 * How a private key is protected: no key, the master key, or a password.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum PrivateKeyEncryptionType
    {
        MasterKey = 1,
        NoKey = 0,
        Password = 2
    }
}
