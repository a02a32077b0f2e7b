/*
 * Collects a flat list of CertificateMetadata for one server by asking a CertStoreReader for the
 * certificates in each named store and converting every X509Certificate2 into a metadata record.
 * The conversion copies the basic certificate properties and shortens the issuer and subject to
 * their first component. It also works out validity from the local clock and gathers intended
 * purposes from the enhanced key usage and key usage extensions. A template name is taken from the
 * extension whose name matches a fixed constant.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    public static class CertificatesHelper
    {
        /// <summary>
        /// Stores are read in this order, so the returned list groups certificates by store in the
        /// same order; nothing removes a certificate that appears in more than one store.
        /// </summary>
        public static string[] certificateStoreNames = { "AddressBook", "AuthRoot", "CertificateAuthority", "Disallowed", "My", "Root", "TrustedPeople", "TrustedPublisher" };

        /// <summary>
        /// Compared with each extension's Oid friendly name to pick the extension whose formatted
        /// text becomes CertificateTemplate.
        /// </summary>
        public const string CertificateTemplateName = "Certificate Template Name";

        /// <summary>
        /// One reader is created per call and reused for every store name; the result is the
        /// concatenation of the converted collections.
        /// </summary>
        public static List<CertificateMetadata> GetServerCertificates(string serverName)
        {
            List<CertificateMetadata> certificates = new List<CertificateMetadata>();
            CertStoreReader reader = new CertStoreReader(serverName);
            foreach (string storeName in certificateStoreNames)
            {
                var storeCertificates = reader.GetCertificates(storeName);
                certificates.AddRange(ProcessCertificatesCollection(storeCertificates));
            }
            return certificates;
        }

        private static IEnumerable<CertificateMetadata> ProcessCertificatesCollection(X509Certificate2Collection collection)
        {
            List<CertificateMetadata> result = new List<CertificateMetadata>();
            X509Certificate2Enumerator certEnum = collection.GetEnumerator();
            while (certEnum.MoveNext())
            {
                X509Certificate2 certificate = certEnum.Current;
                CertificateMetadata certificateMetadata = new CertificateMetadata();
                certificateMetadata.Archived = certificate.Archived;
                certificateMetadata.FriendlyName = certificate.FriendlyName;
                certificateMetadata.HasPrivateKey = certificate.HasPrivateKey;
                certificateMetadata.IssuedBy = certificate.Issuer;
                certificateMetadata.Subject = certificate.Subject;
                certificateMetadata.CertificateTemplate = String.Empty;
                // Drops the first three characters and keeps the text up to the first comma, e.g.
                // Issuer "CN=Example CA, O=Example" gives "Example CA"; with no comma, everything
                // after the first three characters is kept.
                int endIndex = certificate.Issuer.IndexOf(",");
                if (endIndex >= 0)
                {
                    certificateMetadata.IssuedBy = certificate.Issuer.Substring(3, endIndex - 3);
                }
                else
                {
                    certificateMetadata.IssuedBy = certificate.Issuer.Substring(3);
                }
                certificateMetadata.NotAfter = certificate.NotAfter;
                certificateMetadata.NotBefore = certificate.NotBefore;
                certificateMetadata.SerialNumber = certificate.SerialNumber;
                certificateMetadata.SignatureAlgoritmName = certificate.SignatureAlgorithm.FriendlyName;
                certificateMetadata.SignatureAlgoritmVersion = certificate.SignatureAlgorithm.Value;
                certificateMetadata.IssuedTo = certificate.Subject;
                // The same shortening as for the issuer, applied to Subject to fill IssuedTo; the
                // full Subject stays in Subject.
                endIndex = certificate.Subject.IndexOf(",");
                if (endIndex >= 0)
                {
                    certificateMetadata.IssuedTo = certificate.Subject.Substring(3, endIndex - 3);
                }
                else
                {
                    certificateMetadata.IssuedTo = certificate.Subject.Substring(3);
                }
                certificateMetadata.Thumbprint = certificate.Thumbprint;
                certificateMetadata.Version = certificate.Version;
                // Validity is inclusive at both ends and compares local time, the same kind that
                // NotBefore and NotAfter report.
                certificateMetadata.IsValid = DateTime.Now >= certificate.NotBefore && DateTime.Now <= certificate.NotAfter;
                // One certificate may add purposes from both an enhanced key usage extension and a
                // key usage extension, so IntendedPurposes can hold entries from each.
                X509ExtensionEnumerator extensionsEnum = certificate.Extensions.GetEnumerator();
                while (extensionsEnum.MoveNext())
                {
                    X509Extension extensionData = extensionsEnum.Current;
                    X509EnhancedKeyUsageExtension enhanchedKeyExtension = extensionData as X509EnhancedKeyUsageExtension;
                    if (enhanchedKeyExtension != null)
                    {
                        System.Security.Cryptography.OidEnumerator purposeEnum = enhanchedKeyExtension.EnhancedKeyUsages.GetEnumerator();
                        while (purposeEnum.MoveNext())
                        {
                            System.Security.Cryptography.Oid oid = purposeEnum.Current;
                            // Falls back to the dotted OID value when the OID has no friendly
                            // name.
                            if (!String.IsNullOrEmpty(oid.FriendlyName))
                            {
                                certificateMetadata.IntendedPurposes.Add(oid.FriendlyName);
                            }
                            else
                            {
                                certificateMetadata.IntendedPurposes.Add(oid.Value);
                            }
                        }
                    }
                    X509KeyUsageExtension keyUsageExtension = extensionData as X509KeyUsageExtension;
                    if (keyUsageExtension != null)
                    {
                        // Format(false) yields the key usage flags as one comma-separated line;
                        // each piece is trimmed and added, and empty pieces are dropped.
                        foreach (string key in keyUsageExtension.Format(false).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            certificateMetadata.IntendedPurposes.Add(key.Trim());
                        }
                    }
                    // If several extensions match, the last one read wins, because each match
                    // overwrites the empty default set earlier.
                    if (extensionData.Oid.FriendlyName == CertificateTemplateName)
                    {
                        certificateMetadata.CertificateTemplate = extensionData.Format(false);
                    }
                }
                result.Add(certificateMetadata);
            }
            return result;
        }
    }
}
