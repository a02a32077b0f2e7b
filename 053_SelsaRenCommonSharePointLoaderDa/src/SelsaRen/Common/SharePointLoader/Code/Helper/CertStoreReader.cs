using System.Security.Cryptography.X509Certificates;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Reads the certificates of a local machine store on a given server (\\server\store).
    /// </summary>
    public class CertStoreReader
    {
        private readonly string serverName;

        public CertStoreReader(string serverName)
        {
            this.serverName = serverName;
        }

        public X509Certificate2Collection GetCertificates(string storeName)
        {
            X509Store store = new X509Store(@"\\" + serverName + @"\" + storeName, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                return store.Certificates;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
