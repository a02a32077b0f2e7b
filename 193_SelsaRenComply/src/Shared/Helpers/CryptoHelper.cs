namespace SelsaRen.Comply.Shared.Helpers
{
    /// <summary>
    /// Provides helper methods for crypting.
    /// </summary>
    public static class CryptoHelper
    {
        private static ComplySymmetricAlgorithm m_symmetricAlgorithm;
        /// <summary>
        /// Gets the symmetric algorithm.
        /// </summary>
        /// <value>The symmetric algorithm.</value>
        public static ComplySymmetricAlgorithm SymmetricAlgorithm
        {
            // Lazily created on first use; the check and assignment are not locked, so concurrent
            // first calls may each create an instance.
            get { return m_symmetricAlgorithm ?? (m_symmetricAlgorithm = new ComplySymmetricAlgorithm()); }
        }

        /// <summary>
        /// Crypts the specified secret string.
        /// </summary>
        /// <param name="secretString">The secret string.</param>
        /// <returns></returns>
        public static byte[] Crypt(this string secretString)
        {
            // Null and empty both return an empty array without calling the algorithm, so
            // Decrypt(byte[]) maps that back to an empty string.
            if (string.IsNullOrEmpty(secretString))
                return new byte[0];

            return SymmetricAlgorithm.EncryptUtf8(secretString);
        }

        /// <summary>
        /// Encrypts the specified string to encrypt.
        /// </summary>
        /// <param name="stringToEncrypt">The string to encrypt.</param>
        /// <returns></returns>
        public static string Encrypt(string stringToEncrypt)
        {
            // Null and empty input both give null, so an empty string does not survive an Encrypt
            // and Decrypt round trip.
            if (string.IsNullOrEmpty(stringToEncrypt))
                return null;

            return SymmetricAlgorithm.Encrypt(stringToEncrypt);
        }

        /// <summary>
        /// Decrypts the specified string to decrypt.
        /// </summary>
        /// <param name="stringToDecrypt">The string to decrypt.</param>
        /// <returns></returns>
        public static string Decrypt(string stringToDecrypt)
        {
            if (string.IsNullOrEmpty(stringToDecrypt))
                return null;

            return SymmetricAlgorithm.Decrypt(stringToDecrypt);
        }

        /// <summary>
        /// Decrypts the specified secret buffer.
        /// </summary>
        /// <param name="secretBuffer">The secret buffer.</param>
        /// <returns></returns>
        public static string Decrypt(this byte[] secretBuffer)
        {
            // A null buffer throws NullReferenceException here; only an empty buffer is
            // short-circuited.
            if(secretBuffer.Length == 0)
                return string.Empty;

            return SymmetricAlgorithm.DecryptUtf8(secretBuffer);
        }

        /// <summary>
        /// Decrypts the buffer.
        /// </summary>
        /// <param name="secretBuffer">The secret buffer.</param>
        /// <returns></returns>
        public static byte[] DecryptBuffer(byte[] secretBuffer)
        {
            // An empty buffer returns a new empty array, matching what CryptBuffer produces for
            // empty input.
            if (secretBuffer.Length == 0)
                return new byte[0];

            return SymmetricAlgorithm.Decrypt(secretBuffer);
        }

        /// <summary>
        /// Crypts the buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        public static byte[] CryptBuffer(byte[] buffer)
        {
            if (buffer.Length == 0)
                return new byte[0];
            return SymmetricAlgorithm.Encrypt(buffer);
        }
    }
}
