/*
 * Holds a database server login that serializes to XML with the password stored only as Base64 of
 * StringCipher output under a fixed passphrase. Reading Password decrypts the stored value on each
 * access, and setting it encrypts. Equality and hashing use only server and user, compared
 * case-insensitively through Matches.
 */
using System;
using System.Xml.Serialization;
using SelsaRen.Plan.Helpers;

namespace SelsaRen.Plan.ViewModel
{
    public class DbConnectionCredential
    {
        private const string PASSPHASE = "<PASSPHRASE>";
        public string Server { get; set; }
        public string User { get; set; }

        [XmlElement("Password")]
        public string EncryptedPassword { get; set; }

        [XmlIgnore]
        public string Password
        {
            // An empty stored value returns null without calling the cipher.
            get
            {
                if (string.IsNullOrEmpty(EncryptedPassword)) return null;
                return StringCipher.Decrypt(Convert.FromBase64String(EncryptedPassword), PASSPHASE);
            }
            set
            {
                // Null or empty input clears the stored value, so reading it back gives null, not
                // an empty string.
                if (string.IsNullOrEmpty(value))
                {
                    EncryptedPassword = null;
                    return;
                }

                var encryptedBytes = StringCipher.Encrypt(value, PASSPHASE);
                EncryptedPassword = Convert.ToBase64String(encryptedBytes);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a subclass instance never equals a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((DbConnectionCredential) obj);
        }

        protected bool Equals(DbConnectionCredential other)
        {
            return Matches(other.Server, other.User);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes ignore case, matching Matches, so "SRV"/"sa" and "srv"/"SA" land in the
                // same bucket.
                return ((Server != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Server) : 0)*397) ^ (User != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(User) : 0);
            }
        }

        public bool Matches(string server, string user)
        {
            return string.Equals(Server, server, StringComparison.OrdinalIgnoreCase) && string.Equals(User, user, StringComparison.OrdinalIgnoreCase);
        }
    }
}
