using System;
using System.Security.Cryptography;

namespace SelsaRen.Activation.Classes
{
    /// <summary>
    /// Per product release configuration: the release date a subscription must cover and the public key
    /// that licence signatures are verified with.
    /// </summary>
    public sealed class ConfigurationManager
    {
        private static readonly ConfigurationManager s_instance = new ConfigurationManager();

        private ConfigurationManager() { }

        public static ConfigurationManager Instance
        {
            get { return s_instance; }
        }

        public ProductConfiguration GetInfo(SelsaRenProducts product)
        {
            // The publisher's public key is not part of these sources: with an empty key no signature verifies.
            return new ProductConfiguration(new DateTime(product.MajorBuildVersion(), 1, 1), new RSAParameters());
        }

        public sealed class ProductConfiguration
        {
            internal ProductConfiguration(DateTime releaseDate, RSAParameters publicKey)
            {
                ReleaseDate = releaseDate;
                PublicKey = publicKey;
            }

            public DateTime ReleaseDate { get; private set; }

            public RSAParameters PublicKey { get; private set; }
        }
    }
}
