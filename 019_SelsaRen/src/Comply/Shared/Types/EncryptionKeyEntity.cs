using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Encryption key for data encrypting
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class EncryptionKeyEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.EncryptionKey";

        /// <summary>
        /// Key holds the raw key bytes. Name and BelongTo are plain text describing the key.
        /// </summary>
        private byte[] m_Key;
        private string m_Name;
        private string m_BelongTo;

        /// <summary>
        /// Gets or sets key.
        /// </summary>
        public byte[] Key
        {
            get { return m_Key; }
            
            set
            {
                // The byte array compares by reference, so assigning a new array with equal bytes
                // still sets IsDirty. Changes made inside the current array do not.
                if (m_Key != value)
                {
                    IsDirty = true;
                }

                m_Key = value;
            }
        }

        /// <summary>
        /// Gets or sets info about this key usage.
        /// </summary>
        public string BelongTo
        {
            get { return m_BelongTo; }

            set
            {
                if (m_BelongTo != value)
                {
                    IsDirty = true;
                }

                m_BelongTo = value;
            }
        }

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            
            set
            {
                if (m_Name != value)
                {
                    IsDirty = true;
                }

                m_Name = value;
            }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // Key is saved under the column name "EncryptionKey", not "Key". Anything that maps
            // values by column name must use that name.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("Id", Id),
                new ComplyValue("Name", Name),
                new ComplyValue("BelongTo", BelongTo),
                new ComplyValue("EncryptionKey", Key),
                new ComplyValue("RowTime", RowTime),
            };

            return result;
        }
    }
}
