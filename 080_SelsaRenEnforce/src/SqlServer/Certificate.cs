using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Encryption certificate
    /// </summary>
    public sealed class Certificate : DatabaseSubObject
    {
        private readonly Sql2005Certificate scripterCertificate;
        private Microsoft.SqlServer.Management.Smo.Certificate smoCertificate = null;

        internal Certificate(Sql2005Certificate c, Database db)
            : base(db, c)
        {
            this.scripterCertificate = c;
            // Uses the same text-to-enum mapping as asymmetric keys.
            this.PrivateKeyEncryptionType = AsymmetricKey.GetPrivateKeyEncryptionType(c.PvtKeyEncryptionType);
        }

        /// <summary>
        /// Is the certificate enabled for conversations
        /// </summary>
        public bool ActiveForServiceBrokerDialog
        {
            get { return this.scripterCertificate.IsActiveForBeginDialog; }
        }

        /// <summary>
        /// Expiration date
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return this.scripterCertificate.ExpiryDate; }
        }

        /// <summary>
        /// Certificate ID
        /// </summary>
        public int ID
        {
            get { return this.scripterCertificate.Id; }
        }

        /// <summary>
        /// Certificate issuer
        /// </summary>
        public string Issuer
        {
            get { return this.scripterCertificate.IssuerName; }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public string Owner
        {
            get { return this.scripterCertificate.OwningPrincipalName; }
        }

        /// <summary>
        /// Private key encryption type used
        /// </summary>
        public PrivateKeyEncryptionType PrivateKeyEncryptionType { get; }

        /// <summary>
        /// Certificate serial
        /// </summary>
        public string Serial
        {
            get { return this.scripterCertificate.CertSerialNumber; }
        }

        /// <summary>
        /// SID
        /// </summary>
        public byte[] Sid
        {
            // Sid and Thumbprint come from SMO and force its lookup; the other values come only
            // from the scripter.
            get { return this.SmoCertificate.Sid; }
        }

        /// <summary>
        /// Gets smo certificate
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Certificate SmoCertificate
        {
            get
            {
                // Resolved by certificate name from the database's SMO certificates on first use,
                // and retried while null.
                if (null == this.smoCertificate)
                    this.smoCertificate = this.Database.SmoDatabase.Certificates[scripterCertificate.Name];

                return this.smoCertificate;
            }
        }

        /// <summary>
        /// Gets object's type fast
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Certificate; }
        }

        /// <summary>
        /// Certificate start date
        /// </summary>
        public DateTime StartDate
        {
            get { return this.scripterCertificate.StartDate; }
        }

        /// <summary>
        /// Certificate subject
        /// </summary>
        public string Subject
        {
            get { return this.scripterCertificate.Subject; }
        }

        /// <summary>
        /// Thumbprint
        /// </summary>
        public byte[] Thumbprint
        {
            get { return this.SmoCertificate.Thumbprint; }
        }
    }
}
