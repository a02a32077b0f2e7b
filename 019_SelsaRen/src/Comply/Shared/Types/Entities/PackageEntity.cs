using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// SelsaRen.Package Proxy class
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class PackageEntity : BaseEntity<Guid>
    {
        public const string TABLE_NAME = "SelsaRen.Package";


        // Fields
        #region Public fields

        private DateTimeOffset m_CreateTime;
        private DateTimeOffset m_startTime;
        private DateTimeOffset m_endTime;

        /// <summary>
        /// Stored as HashType, so the byte[] setter goes through the implicit conversion with its
        /// 32-byte limit.
        /// </summary>
        private HashType m_ReferencingEventsHash;

        private int m_status;

        private long m_NoOfEvents;
        private string m_complyInstanceName;

        private string m_ServerName;


        /// <summary>
        /// Gets or sets the referencing events hash.
        /// </summary>
        /// <value>
        /// The referencing events hash.
        /// </value>
        public byte[] ReferencingEventsHash
        {
            // A default hash reads back as 32 zero bytes, never null.
            get { return m_ReferencingEventsHash; }
            set
            {
                // Unlike the other setters, any assignment marks the entity dirty, even with equal
                // bytes.
                IsDirty = true;
                // Null throws here, because the implicit conversion copies from the given array.
                m_ReferencingEventsHash = value;
            }
        }

        /// <summary>
        /// Gets or sets the create time.
        /// </summary>
        /// <value>
        /// The create time.
        /// </value>
        public DateTimeOffset CreateTime
        {
            get { return m_CreateTime; }
            set
            {
                if (m_CreateTime != value)
                {
                    IsDirty = true;
                }

                m_CreateTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public DateTimeOffset EndTime
        {
            get { return m_endTime; }
            set
            {
                if (m_endTime != value)
                {
                    IsDirty = true;
                }

                m_endTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTimeOffset StartTime
        {
            get { return m_startTime; }
            set
            {
                if (m_startTime != value)
                {
                    IsDirty = true;
                }

                m_startTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the package status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public int Status
        {
            get { return m_status; }
            set
            {
                if (m_status != value)
                {
                    IsDirty = true;
                }

                m_status = value;
            }
        }

        /// <summary>
        /// Gets or sets the no of events.
        /// </summary>
        /// <value>
        /// The no of events.
        /// </value>
        public long NoOfEvents
        {
            get { return m_NoOfEvents; }
            set
            {
                if (m_NoOfEvents != value)
                {
                    IsDirty = true;
                }

                m_NoOfEvents = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the comply instance.
        /// </summary>
        /// <value>
        /// Name of the comply instance.
        /// </value>
        public string ComplyInstanceName
        {
            get { return m_complyInstanceName; }
            set
            {
                if (m_complyInstanceName != value)
                {
                    IsDirty = true;
                }

                m_complyInstanceName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get { return m_ServerName; }
            set
            {
                if (m_ServerName != value)
                {
                    IsDirty = true;
                }

                m_ServerName = value;
            }
        }

        #endregion

        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        /// <summary>
        /// The full list adds identity, the hash and RowTime to the short list.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("ComplyInstanceName", ComplyInstanceName),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("NoOfEvents", NoOfEvents),
                new ComplyValue("CreateTime", CreateTime),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EndTime", EndTime),
                new ComplyValue("Status",Status),
                new ComplyValue("ReferencingEventsHash", ReferencingEventsHash),
                new ComplyValue("RowTime", RowTime),
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>() 
            {
                new ComplyValue("ComplyInstanceName", ComplyInstanceName),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("NoOfEvents", NoOfEvents),
                new ComplyValue("CreateTime", CreateTime),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EndTime", EndTime),
                new ComplyValue("Status",Status),
            };
        }
    }
}
