using System.IO;
using System.Xml.Serialization;
using SelsaRen.Activation.Helpers;

namespace SelsaRen.Activation.Classes
{
    /// <summary>
    /// Activation data issued for one machine: base64 of the gzipped XML of this class.
    /// Dates are MM-dd-yyyy; the signature covers the fields as <see cref="LicenceManager"/> joins them.
    /// </summary>
    public class ActivationResponse
    {
        public string HardwareId { get; set; }

        public string Version { get; set; }

        public string LicenceNumber { get; set; }

        public string RegistrationInfo { get; set; }

        public string ProductKey { get; set; }

        public string TrialExpire { get; set; }

        public string LicenceExpire { get; set; }

        public string Signature { get; set; }

        public string Reason { get; set; }

        public string Explanation { get; set; }

        public static ActivationResponse Deserialize(string activationData)
        {
            var xml = FileHelper.Unzip(activationData.Trim().FromBase64String());
            var serializer = new XmlSerializer(typeof(ActivationResponse));

            using (var reader = new StringReader(xml))
            {
                return (ActivationResponse)serializer.Deserialize(reader);
            }
        }
    }
}
