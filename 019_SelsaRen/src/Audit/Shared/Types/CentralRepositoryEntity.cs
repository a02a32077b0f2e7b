using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Holds the information about CR
    /// </summary>
    [Serializable]
    public class CentralRepositoryEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table name returned by TableName for the repository record.
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.CentralRepository";

        /// <summary>
        /// Each setter below sets IsDirty only when the value actually changes. Assigning the same
        /// value leaves the flag as it was, and nothing here clears it.
        /// </summary>
        private Guid m_DefaultEncryptionKeyId;

        /// <summary>
        /// Gets or sets the default encryption key identifier.
        /// </summary>
        /// <value>
        /// The default encryption key identifier.
        /// </value>
        public Guid DefaultEncryptionKeyId
        {
            get
            {
                return m_DefaultEncryptionKeyId;
            }
            set 
            {
                // Guid comparison is by value, so reassigning an equal key id does not mark the
                // row dirty.
                if (m_DefaultEncryptionKeyId != value)
                    IsDirty = true;

                m_DefaultEncryptionKeyId = value;
            }
        }

        private Guid m_EvidenceLockerEncryptionKeyId;

        /// <summary>
        /// Gets or sets the evidence locker encryption key identifier.
        /// </summary>
        /// <value>
        /// The evidence locker encryption key identifier.
        /// </value>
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
                // String comparison is ordinal and by value. Null and empty string count as
                // different, so switching between them marks the row dirty.
                if (m_Name != value)
                    IsDirty = true;

                m_Name = value;
            }
        }

        private string m_PreviousVersion;

        /// <summary>
        /// Gets or sets the previous version of the database.
        /// </summary>
        /// <value>
        /// The previous version.
        /// </value>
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

        /// <summary>
        /// Returns the repository table name instead of the throwing base getter.
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        private string m_Version;
        /// <summary>
        /// Gets or sets the version of the database.
        /// </summary>
        /// <value>
        /// The version of the database.
        /// </value>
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

        /// <summary>
        /// SurrogateId comes first here, ahead of Id. Keep this order stable, because it defines
        /// the field list used for integrity checks.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("SurrogateId", SurrogateId),
                new Security.ComplyValue("Id", Id),
                new Security.ComplyValue("Name", Name),
                new Security.ComplyValue("Version", Version),
                new Security.ComplyValue("PreviousVersion", PreviousVersion),
                new Security.ComplyValue("DefaultEncryptionKeyId", DefaultEncryptionKeyId),
                new Security.ComplyValue("EvidenceLockerEncryptionKeyId", EvidenceLockerEncryptionKeyId),
                new Security.ComplyValue("RowTime", RowTime)
            };
            return properties;
        }

        /// <summary>
        /// Summary fields only; the key ids stay out of the short list.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetShortListProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Name", Name),
                new Security.ComplyValue("Version", Version),
                new Security.ComplyValue("PreviousVersion", PreviousVersion)
            };
            return properties;
        }
    }
}
