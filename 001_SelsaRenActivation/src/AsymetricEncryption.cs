using System.Security.Cryptography;

namespace SelsaRen.Activation
{
    /// <summary>
    /// Class for asymetric encryption and decryption
    /// </summary>
    public class AsymetricEncryption
    {
        /// <summary>
        /// Length of the key.
        /// </summary>
        private const int KeyLength = 2048;

        /// <summary>
        /// Generates Private key and public key pair for encryption and decryption
        /// </summary>
        /// Private key for encryption and decryption
        public static RSAParameters GeneratePrivateKey()
        {
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(KeyLength);
            return provider.ExportParameters(true);
        }

        /// <summary>
        /// Used to sign data.
        /// </summary>
        /// Data to sign.
        /// Private key.
        /// Returns signed data.
        public static string Sign(string data, RSAParameters privateKey)
        {
            RSACryptoServiceProvider csp = new RSACryptoServiceProvider(KeyLength);
            csp.ImportParameters(privateKey);
            byte[] sign = csp.SignData(data.ConvertStringToByte(), new SHA1CryptoServiceProvider());

            return (sign.ToBase64String());
        }

        /// <summary>
        /// Verifies that the data are signed with the corresponding signature.
        /// </summary>
        /// Signature produced with the corresponding private key
        /// Original data to verify. The data must be the same as the once used in Sign method
        /// Public Key
        /// Returns true if signature is successfully verified 
        public static bool VerifySignature(string signature, string originaldata, RSAParameters publicKey)
        {
            RSACryptoServiceProvider csp = new RSACryptoServiceProvider(KeyLength);
            csp.ImportParameters(publicKey);
            return csp.VerifyData(originaldata.ConvertStringToByte(), new SHA1CryptoServiceProvider(),
              signature.FromBase64String());
        }
    }
}
