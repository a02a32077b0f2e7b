/*
 * Encrypts and decrypts strings with AES in CBC mode and PKCS7 padding, using one fixed key and IV
 * taken from constants, and carries the ciphertext as Base64. One configured provider instance
 * serves every call, and each call creates its own short-lived transform from it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Complete.Helpers
{
    internal class EncryptionHelper
    {
        #region Consts & Statics
        private const string AesIV256 = @"<IV_PLACEHOLDER>";
        private const string AesKey256 = @"<AES_KEY_PLACEHOLDER_0000000000>";
        #endregion

        #region Fields
        private AesCryptoServiceProvider m_aes;
        #endregion

        #region Constructors
        public EncryptionHelper()
        {
            m_aes = new AesCryptoServiceProvider();
            m_aes.BlockSize = 128;
            m_aes.KeySize = 256;
            // The setters take the UTF-8 bytes of the constants, so the IV string must encode to
            // exactly 16 bytes (one 128-bit block) and the key string to a valid AES key length,
            // or the assignment throws.
            m_aes.IV = Encoding.UTF8.GetBytes(AesIV256);
            m_aes.Key = Encoding.UTF8.GetBytes(AesKey256);
            m_aes.Mode = CipherMode.CBC;
            m_aes.Padding = PaddingMode.PKCS7;
        }
        #endregion

        #region Methods
        public string EncryptToString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            // Text is encoded as UTF-16 (Encoding.Unicode), and DecryptString decodes with the
            // same encoding; changing only one side garbles every round trip. Null or empty input
            // gives "" in both directions.
            var src = Encoding.Unicode.GetBytes(text);
            using (ICryptoTransform encrypt = m_aes.CreateEncryptor())
            {
                byte[] dest = encrypt.TransformFinalBlock(src, 0, src.Length);
                return Convert.ToBase64String(dest);
            }
        }

        public string DecryptString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }

            var src = Convert.FromBase64String(text);
            using (ICryptoTransform decrypt = m_aes.CreateDecryptor())
            {
                var dest = decrypt.TransformFinalBlock(src, 0, src.Length);
                return Encoding.Unicode.GetString(dest);
            }
        }
        #endregion
    }
}
