using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Asymmetric key
    /// </summary>
    public sealed class AsymmetricKey : DatabaseSubObject
    {
        private readonly Sql2005AsymmetricKey scripterKey;

        internal AsymmetricKey(Sql2005AsymmetricKey key, Database db)
            : base(db, key)
        {
            this.scripterKey = key;

            // Algorithm text is upper-cased first, so "rsa_2048" maps the same as "RSA_2048"; any
            // other value becomes Unknown.
            string alg = key.AlgorithmDesc.ToUpper();
            switch (alg)
            {
                case "RSA_512":
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Rsa512;
                    break;

                case "RSA_1024":
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Rsa1024;
                    break;

                case "RSA_2048":
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Rsa2048;
                    break;

                case "RSA_3072":
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Rsa3072;
                    break;

                case "RSA_4096":
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Rsa4096;
                    break;

                default:
                    this.KeyEncryptionAlgorithm = AsymmetricKeyEncryptionAlgorithm.Unknown;
                    break;
            }

            // Computed once at construction; later changes to the scripter key are not reflected.
            this.PrivateKeyEncryptionType = GetPrivateKeyEncryptionType(this.scripterKey.PvtKeyEncryptionType);
        }

        /// <summary>
        /// Gets the asymmetric key ID.
        /// </summary>
        public int ID
        {
            get { return this.scripterKey.Id; }
        }

        /// <summary>
        /// Gets the algorithm used to encrypt the key
        /// </summary>
        public AsymmetricKeyEncryptionAlgorithm KeyEncryptionAlgorithm { get; }

        /// <summary>
        /// Gets private key length
        /// </summary>
        public int KeyLength
        {
            get { return this.scripterKey.KeyLength; }
        }

        /// <summary>
        /// Gets the DB user name that owns the key
        /// </summary>
        public string Owner
        {
            get { return this.scripterKey.Owner; }
        }

        /// <summary>
        /// Gets private key encryption method
        /// </summary>
        public PrivateKeyEncryptionType PrivateKeyEncryptionType { get; }

        /// <summary>
        /// Gets asymmetric key public key
        /// </summary>
        public byte[] PublicKey
        {
            get { return this.scripterKey.PublicKey; }
        }

        /// <summary>
        /// Gets the SID of the database principal with the specified asymmetric key.
        /// </summary>
        public byte[] Sid
        {
            get { return this.scripterKey.Sid; }
        }

        /// <summary>
        /// Gets object's type fast
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.AsymmetricKey; }
        }

        /// <summary>
        /// Gets asymmetric key thumbprint
        /// </summary>
        public byte[] Thumbprint
        {
            get { return this.scripterKey.Thumbprint; }
        }

        /// <summary>
        /// Gets assigned from private key encryption type based on text
        /// </summary>
        /// <param name="encryptionType">Text</param>
        /// <returns>Enum</returns>
        internal static PrivateKeyEncryptionType GetPrivateKeyEncryptionType(string encryptionType)
        {
            // Matching ignores case. MK and SK both map to MasterKey, PW maps to Password, and
            // anything else, including an empty string, maps to NoKey. A null argument throws.
            string type = encryptionType.ToUpper();
            switch (type)
            {
                case "MK":
                case "SK":
                    return SqlServer.PrivateKeyEncryptionType.MasterKey;
                case "PW":
                    return SqlServer.PrivateKeyEncryptionType.Password;
                default:
                    return SqlServer.PrivateKeyEncryptionType.NoKey;
            }
        }
    }
}
