using System.Security.Cryptography;

namespace SelsaRen.Activation.Helpers
{
    /// <summary>
    /// Machine-bound protection (DPAPI, local machine scope) of data stored beside the licence.
    /// </summary>
    internal static class ProtectedEncryption
    {
        public static byte[] Encrypt(byte[] data)
        {
            return ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine);
        }

        public static byte[] Decrypt(byte[] data)
        {
            return ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
        }
    }
}
