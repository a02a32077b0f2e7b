/*
 * Carries certificate details: validity window, issuer and subject, serial number, thumbprint,
 * signature algorithm, template and the list of intended purposes. All setters are internal, so
 * values are filled in only from inside this assembly.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class CertificateMetadata
    {
        #region Properties

        public bool Archived { get; internal set; }
        public string CertificateTemplate { get; internal set; }
        public string FriendlyName { get; internal set; }
        public bool HasPrivateKey { get; internal set; }
        public List<string> IntendedPurposes { get; internal set; }
        public string IssuedBy { get; internal set; }
        public string IssuedTo { get; internal set; }
        public bool IsValid { get; internal set; }
        public DateTime NotAfter { get; internal set; }
        public DateTime NotBefore { get; internal set; }
        public string SerialNumber { get; internal set; }
        public string SignatureAlgoritmName { get; internal set; }
        public string SignatureAlgoritmVersion { get; internal set; }
        public string Subject { get; internal set; }
        public string Thumbprint { get; internal set; }
        public int Version { get; internal set; }

        #endregion

        #region Constructor

        public CertificateMetadata()
        {
            // IntendedPurposes starts as an empty list, so callers can enumerate it without a null
            // check. This holds unless code in this assembly later replaces the list.
            this.IntendedPurposes = new List<string>();
        }

        #endregion
    }
}
