namespace SelsaRen.Engine
{
	using System;
	using System.Security.Cryptography;
	using System.Text;


	/// <summary>
    /// Unique identifier constructed from backup properties
    /// </summary>
    [Serializable]
    public struct  BackupId  : IEquatable<BackupId>
    {
    #region Constants...
        private const string DOT = ".";
    #endregion


    #region Fields...
        /// <summary>
        /// SHA-256 digest of the identifying fields, 32 bytes when built from a backup. Equality,
        /// hashing and ToString all read only this array. A default BackupId has a null array, and
        /// two such ids compare equal through ArrayEquals.
        /// </summary>
        private byte[] m_hash;
    #endregion

    #region Construction...
        /// <summary>
        /// Copy constructor
        /// </summary>
        public BackupId(BackupId rhs)
        {
            // Copies the bytes so the two ids never share one array.
            m_hash = new byte[rhs.m_hash.Length];

            for (int i = 0 ; i < rhs.m_hash.Length ; i++)
            {
                m_hash[i] = rhs.m_hash[i];
            }
        }

        /// <summary>
        /// Creates an id from the given IBackup object.
        /// </summary>
        /// <param name="backup">Backup to create an id for</param>
        public BackupId(IBackup backup)
        {
            // With a null backup the text stays empty, so every null backup maps to the same id.
            StringBuilder sb = new StringBuilder();
            if(backup != null)
            {
                // The field order and the dot separators are part of the id. Changing either
                // changes every id computed before.
                sb.Append(backup.ServerName);
                sb.Append(DOT);
                sb.Append(backup.DatabaseName);
                sb.Append(DOT);
                sb.Append(backup.UserName);
                sb.Append(DOT);
                sb.Append(backup.Position);
                sb.Append(DOT);
                
                // The LSNs go in through their string form, so a change to that format also
                // changes ids.
                sb.Append(backup.FirstLsn);
                sb.Append(DOT);
                sb.Append(backup.LastLsn);
            }

            // Both providers compute SHA-256, so the id is the same whichever path runs.
            try
            {
                using (HashAlgorithm hashAlgo = new SHA256Managed())
                {
                    // UTF-16 bytes are hashed. Switching the encoding would change every id.
                    Byte[] rgbName = Encoding.Unicode.GetBytes(sb.ToString());

                    m_hash = hashAlgo.ComputeHash(rgbName);        
                }
            }
            catch (Exception)
            {
                // According https://msdn.microsoft.com/cs-cz/library/system.security.cryptography.sha256managed(v=vs.110).aspx
                // The SHA256Managed.ComputeHash method fails with this exception when the process is running in the SQL Server process
                // because SQL Server disables unsafe and semi-trusted managed code.

                using (HashAlgorithm hashAlgo = new SHA256CryptoServiceProvider())
                {
                    Byte[] rgbName = Encoding.Unicode.GetBytes(sb.ToString());

                    m_hash = hashAlgo.ComputeHash(rgbName);         
                }
            }
        }
    #endregion

    
    #region Operators...
        /// <summary>
        /// Operator implementation of inequality
        /// </summary>
        public static bool operator !=(BackupId lhs, BackupId rhs)
        {
            return !(lhs.Equals(rhs));
        }


        /// <summary>
        /// Operator implementation of equality
        /// </summary>
        public static bool operator ==(BackupId lhs, BackupId rhs)
        {
            return lhs.Equals(rhs);
        }
    #endregion


    #region IEquatable implementation...
        /// <summary>
        /// Implementation of <see cref="IEquatable"/>
        /// </summary>
        public override bool Equals(object other)
        {
            // Null or any boxed type other than BackupId gives false.
            return other is BackupId && this.Equals((BackupId)other);
        }
    

        /// <summary>
        /// Implementation of <see cref="IEquatable{T}"/>
        /// </summary>
        public bool Equals(BackupId otherId)
        {
            return BackupId.ArrayEquals(this.m_hash, otherId.m_hash);
        }
    #endregion


    #region Overrides...
        /// <summary>
        /// Returns the first 4 bytes of the unique hash array as the hash code...
        /// </summary>
        /// <returns>Returns the first 4 bytes of the unique hash array as the hash code</returns>
        public override int GetHashCode()
        {
            // A SHA-256 digest always has at least 4 bytes. Ids that compare equal have equal
            // digests, so they get equal codes.
            if (this.m_hash == null)
            {
                return 0;
            }

            return BitConverter.ToInt32(this.m_hash, 0);
        }


        /// <summary>
        /// Converts the ID to string representation
        /// </summary>
        public override string ToString()
        {
            // Gives "0x" plus lowercase hex, 66 characters for a 32-byte digest.
            return Utility.ConvertBytesToHexString(this.m_hash);
        }
    #endregion


    #region Helper methods...
        /// <summary>
        /// Compares two byte arrays for same order and bytes
        /// </summary>
        private static bool ArrayEquals(byte[] a1, byte[] a2)
        {
            // The same array, or both null, counts as equal.
            if (a1 == a2)
            {
                return true;
            }

            if (a1 == null || a2 == null)
            {
                return false;
            }

            if (a1.Length != a2.Length)
            {
                return false;
            }

            for (int i = 0 ; i < a1.Length ; i++)
            {
                if (a1[i] != a2[i])
                {
                    return false;
                }
            }

            return true;
        }
    #endregion
    }
}
