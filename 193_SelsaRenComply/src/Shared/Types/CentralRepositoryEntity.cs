/*
 * Holds one central repository row as change-tracked fields. Each setter compares the incoming
 * value with the stored one and sets the inherited IsDirty flag only when they differ, so
 * reassigning the same name, version or key id leaves the record clean; nothing here ever clears
 * the flag. GetProperties gives the full column set for persistence, including the inherited
 * SurrogateId, Id and RowTime. GetShortListProperties gives only the three text fields.
 */
using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Repository descriptor in SelsaRen.CentralRepository. It holds a name, the current and
    /// previous version strings, and the ids of the default and evidence-locker encryption keys.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CentralRepositoryEntity : BaseEntity<Guid>
    {
        #region Constants

        /// <summary>
        /// Hides the base TABLE_NAME with new, and the TableName override returns this constant, so
        /// code holding the entity as its base type still gets this table.
        /// </summary>
        public new const string TABLE_NAME = "SelsaRen.CentralRepository";
        #endregion

        #region Fields
        /// <summary>
        /// An unset key id stays Guid.Empty, and the setter treats it like any other value, so
        /// assigning Guid.Empty to a fresh entity does not mark it dirty.
        /// </summary>
        private Guid m_DefaultEncryptionKeyId = default(Guid);
        private Guid m_EvidenceLockerEncryptionKeyId = default(Guid);
        private string m_Name = default(string);
        private string m_Version = default(string);
        private string m_PreviousVersion = default(string);

        #endregion

        #region Properties
        public Guid DefaultEncryptionKeyId
        {
            get
            {
                return m_DefaultEncryptionKeyId;
            }
            set
            {
                // Guid comparison is by value, so only a different id raises IsDirty; the
                // assignment below runs either way.
                if (m_DefaultEncryptionKeyId != value)
                    IsDirty = true;
                m_DefaultEncryptionKeyId = value;
            }
        }
        public Guid EvidenceLockerEncryptionKeyId
        {
            get
            {
                return m_EvidenceLockerEncryptionKeyId;
            }
            set
            {
                if (m_EvidenceLockerEncryptionKeyId != value)
                    IsDirty = true;
                m_EvidenceLockerEncryptionKeyId = value;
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
                // String != compares contents, not references, so an equal string built elsewhere
                // keeps the entity clean, and null replacing null also counts as unchanged.
                if (m_Name != value)
                    IsDirty = true;
                m_Name = value;
            }
        }
        public string PreviousVersion
        {
            get
            {
                return m_PreviousVersion;
            }
            set
            {
                if (m_PreviousVersion != value)
                    IsDirty = true;
                m_PreviousVersion = value;
            }
        }
        public override string TableName { get { return TABLE_NAME; } }
        public string Version
        {
            get
            {
                return m_Version;
            }
            set
            {
                if (m_Version != value)
                    IsDirty = true;
                m_Version = value;
            }
        }
        #endregion

        #region BaseEntity overrides
        /// <summary>
        /// Pairs each column name with the current value; the list is rebuilt on every call, so
        /// adding to or removing from it does not change the entity.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("Name", Name),
                new ComplyValue("Version", Version),
                new ComplyValue("PreviousVersion", PreviousVersion),
                new ComplyValue("DefaultEncryptionKeyId", DefaultEncryptionKeyId),
                new ComplyValue("EvidenceLockerEncryptionKeyId", EvidenceLockerEncryptionKeyId),
                new ComplyValue("RowTime", RowTime)
            };
        }
        /// <summary>
        /// Leaves out the ids, both key ids and RowTime, and keeps only the readable name and
        /// version pair.
        /// </summary>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("Name", Name),
                new ComplyValue("Version", Version),
                new ComplyValue("PreviousVersion", PreviousVersion)
            };
        }
        #endregion      
    }
}
