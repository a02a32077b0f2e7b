/*
 * Holds the certificates of a security token service application: the encryption certificate and
 * the current and next signing certificates, each set through an internal setter.
 */
using System.Security.Cryptography.X509Certificates;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class SecurityTokenServiceApplication : IisWebServiceApplication
    {
        public X509Certificate2 EncryptionCertificate { get; internal set; }

        public X509Certificate2 NextSignginCertificate { get; internal set; }

        public X509Certificate2 SigningCertificate { get; internal set; }

        public SecurityTokenServiceApplication(object spObject) : base(spObject)
        {
        }
    }
}
