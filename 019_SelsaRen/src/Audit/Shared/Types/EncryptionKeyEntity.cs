using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Holds an encryption key
    /// </summary>
    [Serializable]
    public class EncryptionKeyEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table name returned by TableName for stored keys.
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.EncryptionKey";

        private string m_BelongTo;

        /// <summary>
        /// Gets or sets to which object the encryption key belongs to. 
        /// </summary>
        /// <value>
        /// The object the encryption key belongs to.
        /// </value>
        public string BelongTo
        {
            get
            {
                return m_BelongTo;
            }
            set 
            {
                if (m_BelongTo != value)
                    IsDirty = true;

                m_BelongTo = value;
            }
        }

        private byte[] m_Key;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public byte[] Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                // Arrays are compared by reference, so the same array with changed contents does
                // not mark the row dirty. Only assigning a different array instance does.
                if (m_Key != value)
                    IsDirty = true;

                m_Key = value;
            }
        }

        private string m_Name;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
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

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// The key bytes are listed under the name "EncryptionKey" rather than the property name
        /// "Key". There is no short-list override, so the summary is empty.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Id",Id),
                new Security.ComplyValue("Name",Name),
                new Security.ComplyValue("BelongTo",BelongTo),
                new Security.ComplyValue("EncryptionKey",Key),
                new Security.ComplyValue("RowTime", RowTime)
            };
            return properties;
        }
    }
}
