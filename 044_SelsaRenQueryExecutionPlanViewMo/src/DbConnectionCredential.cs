/*
 * Stores a server login for XML serialization, keeping the password only as encrypted Base64 text
 * and identifying credentials by server and user alone. Password encrypts on set and decrypts on
 * get through StringCipher with a fixed passphrase. Equals, GetHashCode and Matches compare Server
 * and User case-insensitively and ignore the password.
 */
using System;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DbConnectionCredential
    {
        private const String PASSPHASE = "<PASSPHRASE_PLACEHOLDER>";

        /// <summary>
        /// Only the encrypted text is written, under the element name "Password"; the clear-text
        /// property is excluded from XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Password")]
        public String EncryptedPassword { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public String Password
        {
            get
            {
                // Null or empty stored text yields null, so an empty password round-trips as null
                // rather than "".
                if (String.IsNullOrEmpty(EncryptedPassword))
                {
                    return null;
                }

                return StringCipher.Decrypt(Convert.FromBase64String(EncryptedPassword), PASSPHASE);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    EncryptedPassword = null;
                }
                else
                {
                    byte[] encrypted = StringCipher.Encrypt(value, PASSPHASE);
                    EncryptedPassword = Convert.ToBase64String(encrypted);
                }
            }
        }

        public String Server { get; set; }
        public String User { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type check, so a subclass instance never equals a base instance.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((DbConnectionCredential) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same OrdinalIgnoreCase comparer as Matches, so "SRV"/"sa" and
                // "srv"/"SA" hash alike.
                return ((this.Server != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(this.Server) : 0)*397) ^
                       (this.User != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(this.User) : 0);
            }
        }

        public bool Matches(String server, String user)
        {
            return String.Equals(this.Server, server, StringComparison.OrdinalIgnoreCase) 
                && String.Equals(this.User, user, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Expects a non-null argument; the public override checks for null first.
        /// </summary>
        protected bool Equals(DbConnectionCredential other)
        {
            return Matches(other.Server, other.User);
        }
    }
}
