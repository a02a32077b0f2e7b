using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Central repository setup
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class CentralRepositoryEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.CentralRepository";

        /// <summary>
        /// Both key ids are Guid, so an unset one is Guid.Empty rather than null and is saved as
        /// such.
        /// </summary>
        private Guid m_DefaultEncryptionKeyId;
        private Guid m_EvidenceLockerEncryptionKeyId;
        private string m_Name;
        private string m_Version;
        private string m_PreviousVersion;

        /// <summary>
        /// Gets or sets default encryption key id.
        /// </summary>
        public Guid DefaultEncryptionKeyId
        {
            get { return m_DefaultEncryptionKeyId; }
            
            set
            {
                // Guid compares by value, so re-assigning the same id leaves IsDirty as it was.
                if (m_DefaultEncryptionKeyId != value)
                {
                    IsDirty = true;
                }

                m_DefaultEncryptionKeyId = value;
            }
        }

        /// <summary>
        /// Gets or sets EvidenceLocker encryption key id.
        /// </summary>
        public Guid EvidenceLockerEncryptionKeyId
        {
            get { return m_EvidenceLockerEncryptionKeyId; }

            set
            {
                if (m_EvidenceLockerEncryptionKeyId != value)
                {
                    IsDirty = true;
                }

                m_EvidenceLockerEncryptionKeyId = value;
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
        /// Gets or sets version of app which was last used to deal with this instance of CentralRepository
        /// </summary>
        public string PreviousVersion
        {
            get { return m_PreviousVersion; }

            set
            {
                // Setting Version does not touch PreviousVersion. The two are only changed through
                // their own setters.
                if (m_PreviousVersion != value)
                {
                    IsDirty = true;
                }

                m_PreviousVersion = value;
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
        /// Gets or sets version.
        /// </summary>
        public string Version
        {
            get { return m_Version; }
            
            set
            {
                if (m_Version != value)
                {
                    IsDirty = true;
                }

                m_Version = value;
            }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            // Saves both SurrogateId and Id, and both encryption key ids alongside the version
            // strings.
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("Name", Name),
                new ComplyValue("Version", Version),
                new ComplyValue("PreviousVersion", PreviousVersion),
                new ComplyValue("DefaultEncryptionKeyId", DefaultEncryptionKeyId),
                new ComplyValue("EvidenceLockerEncryptionKeyId", EvidenceLockerEncryptionKeyId),
                new ComplyValue("RowTime", RowTime),
            };

            return result;
        }

        /// <summary>
        /// Gets definition for short list views
        /// </summary>
        /// <returns>List of short list properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The short list leaves out the identifiers and both encryption key ids.
            return new List<ComplyValue>
            { 
                new ComplyValue("Name", Name),
                new ComplyValue("Version", Version),
                new ComplyValue("PreviousVersion", PreviousVersion)
            };
        }
    }
}
