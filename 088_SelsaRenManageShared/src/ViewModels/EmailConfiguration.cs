/*
 * Holds SMTP email settings as a data contract that is persisted through the EncryptedSerializer
 * base type.
 */
using SelsaRen.Manage.Shared.Classes;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.ViewModels
{
    [DataContract]
    public class EmailConfiguration : EncryptedSerializer<EmailConfiguration>
    {
        [DataMember(EmitDefaultValue = false)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a false flag, null strings and a null port are left out of
        /// the output and read back as those same defaults.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool EnableSsl { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SmtpServerAddress { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int? SmtpServerPort { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Subject { get; set; }
    }
}
