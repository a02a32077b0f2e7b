/*
 * Holds one stored encryption key as change-tracked fields: the raw Key bytes, a Name and a
 * BelongTo string. Each setter raises the inherited IsDirty flag only when the value changes.
 * GetProperties hands these fields out for persistence under column names that do not all match
 * the property names.
 */
using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types
{   
    /// <summary>
    /// Stored key record in SelsaRen.EncryptionKey with a Name and a BelongTo owner string.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class EncryptionKeyEntity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.EncryptionKey";

        #endregion

        #region Fields
        private byte[] m_Key = default(byte[]);
        private string m_Name = default(string);
        private string m_BelongTo = default(string);
        #endregion

        #region Properties
        public byte[] Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                // The comparison is by reference, so a different array holding the same bytes
                // marks the entity dirty, and changing bytes inside the current array does not.
                if (m_Key != value)
                    IsDirty = true;
                m_Key = value;
            }
        }
        public string BelongTo
        {
            get
            {
                return m_BelongTo;
            }
            set
            {
                // String comparison is by value, so reassigning an equal owner string, or null
                // over null, leaves the flag untouched.
                if (m_BelongTo != value)
                    IsDirty = true;
                m_BelongTo = value;
            }
        }
        public string Name
        {
            get 
            {
                return m_Name; 
            }
            set
            {
                if (m_Name != value)
                    IsDirty = true;
                m_Name = value;
            }
        }
        public override string TableName { get { return TABLE_NAME; } }
        #endregion

        #region BaseEntity overrides
        /// <summary>
        /// Key is emitted under the name EncryptionKey rather than Key, so any consumer that
        /// matches on names must use that key. SurrogateId is not listed here, unlike in
        /// CentralRepositoryEntity.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("Id", Id),
                new ComplyValue("Name", Name),         
                new ComplyValue("BelongTo", BelongTo),
                new ComplyValue("EncryptionKey", Key),
                new ComplyValue("RowTime", RowTime),         
            };
        }
        #endregion
    }
}
