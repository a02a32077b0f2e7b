/*
 * Holds SMTP connection settings as a data contract, keeps the sender name and address in step
 * with a combined display string, and stores the password only in encrypted form. Two subclasses
 * preset a Gmail host and a local host in their constructors on top of the base defaults.
 */
using System;
using System.Net.Mail;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Helpers;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared.Email
{
    [DataContract]
    [Serializable]
    public class SmtpSettings
    {
        /// <summary>
        /// The raw name and address fields are serialized directly, so the From and Email setters,
        /// which rebuild EmailFrom, do not run when an instance is deserialized.
        /// </summary>
        [DataMember]
        string m_from;
        [DataMember]
        string m_email;
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        private string m_emailFrom;

        public SmtpSettings()
        {
            this.PickupDirectoryLocation = null;
            this.EnableSSL = false;
            // Timeout is in milliseconds, so this default is 100 seconds.
            this.Timeout = 100000;
            this.DeliveryMethod = SmtpDeliveryMethod.Network;
            this.Password = null;
            this.UseDefaultCredentials = false;
            this.Port = 25;
            this.UserName = null;
            // A new Guid is assigned to every instance built through this constructor.
            this.Id = Guid.NewGuid();
        }

        [DataMember]
        public string EmailFrom
        {
            get
            {
                return m_emailFrom;
            }
            set
            {
                m_emailFrom = value;
            }
        }

        public string From
        {
            get 
            { 
                return m_from; 
            }
            set 
            {
                // Trim throws on null. Setting From to " Support " stores "Support", and if Email
                // is still unset EmailFrom becomes "Support <>".
                m_from = value.Trim();
                EmailFrom = String.Format("{0} <{1}>", m_from, m_email);
            }
        }

        public string Email
        {
            get
            {
                return m_email;
            }
            set
            {
                // Only leading '<' and spaces and trailing '>' and spaces are stripped, so an
                // address entered in angle brackets is stored bare.
                m_email = value.TrimStart(new Char[] { '<', ' ' }).TrimEnd(new Char[] { '>', ' ' });
                EmailFrom = String.Format("{0} <{1}>", m_from, m_email);
            }
        }

        [DataMember]
        public SmtpDeliveryMethod DeliveryMethod { get; set; }

        [DataMember]
        public bool EnableSSL { get; set; }

        /// <summary>
        /// No DataMember and XmlIgnore keep the plain text out of both serializers, and only
        /// EncryptedPassword is persisted.
        /// </summary>
        [XmlIgnore]
        public string Password 
        {
            get
            {
                // Every read decrypts again, and every write replaces the stored ciphertext.
                return CryptoHelper.Decrypt(EncryptedPassword);
            }
            set
            {
                EncryptedPassword = CryptoHelper.Encrypt(value);
            }
        }


        [DataMember]
        public string EncryptedPassword { get; set; }


        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public string PickupDirectoryLocation { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public int Timeout { get; set; }

        [DataMember]
        public bool UseDefaultCredentials { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }

    [Serializable]
    public class SmtpSettingsGoogle : SmtpSettings
    {
        /// <summary>
        /// The base constructor runs first, so these values override its port and SSL defaults
        /// while the others stay as set there.
        /// </summary>
        public SmtpSettingsGoogle(string fromAddress, string password)
        {
            UserName = fromAddress;
            Password = password;
            Port = 587;
            Host = "smtp.gmail.com";
            EnableSSL = true;
        }
    }

    [Serializable]
    [DataContract]
    public class SmtpSettingsLocalhost : SmtpSettings
    {
        /// <summary>
        /// Port 25 and network delivery come from the base constructor.
        /// </summary>
        public SmtpSettingsLocalhost()
        {
            Host = "localhost";
        }
    }
}
