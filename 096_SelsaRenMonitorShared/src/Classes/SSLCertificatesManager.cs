/*
 * Lists and looks up certificates in the personal (My) stores of the current user and the local
 * machine. Listing names merges both stores, with the user's first. Looking up a hash returns the
 * thumbprint of the first certificate whose subject name contains the given text, searching the
 * user store before the machine store. Store errors are logged and turned into empty results.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Shared.Classes
{
    public static class SSLCertificatesManager
    {
        public static List<string> GetAllCertificatesNames()
        {
            List<string> certNames = new List<string>();
            // Names found in both stores appear twice, because duplicates are kept.
            certNames.AddRange(GetCertificatesNamesByStore(StoreLocation.CurrentUser));
            certNames.AddRange(GetCertificatesNamesByStore(StoreLocation.LocalMachine));

            return certNames;
        }

        public static string GetCertificatHash(string cerName)
        {
            string certHash = GetCertificatHash(cerName, StoreLocation.CurrentUser);
            // An empty result, whether nothing matched or an error occurred, triggers the search
            // of the machine store.
            if (string.IsNullOrEmpty(certHash))
            {
                certHash = GetCertificatHash(cerName, StoreLocation.LocalMachine);
            }

            return certHash;
        }

        private static List<string> GetCertificatesNamesByStore(StoreLocation specificStore)
        {
            try
            {
                // An X509Store created with only a location refers to the personal (My) store at
                // that location.
                var x509Store = new X509Store(specificStore);

                x509Store.Open(OpenFlags.ReadOnly);

                List<string> names = new List<string>();

                foreach (var certificate in x509Store.Certificates)
                {
                    // SubjectName.Name is the full distinguished name, not just the common name.
                    names.Add(certificate.SubjectName.Name);
                }

                return names;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return new List<string>();
            }
        }

        private static string GetCertificatHash(string cerName, StoreLocation specificStore)
        {
            try
            {
                var x509Store = new X509Store(specificStore);

                x509Store.Open(OpenFlags.ReadOnly);

                foreach (var certificate in x509Store.Certificates)
                {
                    // This is a case-sensitive substring match. Part of a name matches any subject
                    // that contains it, and the first such certificate in store order wins.
                    if (certificate.SubjectName.Name.Contains(cerName))
                    {
                        return certificate.Thumbprint;
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return string.Empty;
            }
        }
    }
}
