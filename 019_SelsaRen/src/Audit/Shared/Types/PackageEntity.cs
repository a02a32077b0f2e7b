using SelsaRen.Audit.Shared.Security;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Holds a package of audited events
    /// </summary>
    [Serializable]
    public class PackageEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table name returned by TableName for event packages.
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.Package";

        private string m_complyInstanceName;

        /// <summary>
        /// Gets or sets the name of the comply instance.
        /// </summary>
        /// <value>
        /// The name of the comply instance.
        /// </value>
        public string ComplyInstanceName
        {
            get
            {
                return m_complyInstanceName;
            }
            set
            {
                if (m_complyInstanceName != value)
                    IsDirty = true;

                m_complyInstanceName = value;
            }
        }

        private DateTimeOffset m_CreateTime;

        /// <summary>
        /// Gets or sets the create time.
        /// </summary>
        /// <value>
        /// The create time.
        /// </value>
        public DateTimeOffset CreateTime
        {
            get
            {
                return m_CreateTime;
            }
            set
            {
                // DateTimeOffset equality compares the UTC instant, so a new value for the same
                // moment in another offset does not mark the row dirty.
                if (m_CreateTime != value)
                    IsDirty = true;

                m_CreateTime = value;
            }
        }

        private DateTimeOffset m_endTime;

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>
        /// The end time.
        /// </value>
        public DateTimeOffset EndTime
        {
            get
            {
                return m_endTime;
            }
            set
            {
                if (m_endTime != value)
                    IsDirty = true;

                m_endTime = value;
            }
        }

        private long m_NoOfEvents;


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
                    IsDirty = true;

                m_NoOfEvents = value;
            }
        }

        /// <summary>
        /// Stored as HashType, so reading it before any assignment returns 32 zero bytes rather
        /// than null.
        /// </summary>
        private HashType m_ReferencingEventsHash;

        /// <summary>
        /// Gets or sets the referencing events hash.
        /// </summary>
        /// <value>
        /// The referencing events hash.
        /// </value>
        public byte[] ReferencingEventsHash
        {
            get
            {
                return m_ReferencingEventsHash;
            }
            set
            {
                // Unlike the other setters, this always marks the row dirty, even when the same
                // hash is assigned again.
                IsDirty = true;
                // The implicit conversion copies the assigned bytes, so later changes to the
                // caller's array do not reach the stored hash.
                m_ReferencingEventsHash = value;
            }
        }

        private string m_ServerName;

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get
            {
                return m_ServerName;
            }
            set
            {
                if (m_ServerName != value)
                    IsDirty = true;

                m_ServerName = value;
            }
        }

        private DateTimeOffset m_startTime;

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        public DateTimeOffset StartTime
        {
            get
            {
                return m_startTime;
            }
            set
            {
                if (m_startTime != value)
                    IsDirty = true;

                m_startTime = value;
            }
        }

        private int m_status;

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public int Status
        {
            get
            {
                return m_status;
            }
            set
            {
                if (m_status != value)
                    IsDirty = true;

                m_status = value;
            }
        }

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// SurrogateId leads and ReferencingEventsHash is included, so the package's integrity
        /// covers its events' hash. Keep names and order stable.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            var properties = new List<Security.ComplyValue>
            {                
                new Security.ComplyValue("SurrogateId",SurrogateId),
                new Security.ComplyValue("Id",Id),
                new Security.ComplyValue("ComplyInstanceName",ComplyInstanceName),
                new Security.ComplyValue("ServerName",ServerName),
                new Security.ComplyValue("NoOfEvents",NoOfEvents),
                new Security.ComplyValue("CreateTime",CreateTime),
                new Security.ComplyValue("StartTime",StartTime),
                new Security.ComplyValue("EndTime",EndTime),
                new Security.ComplyValue("Status",Status),
                new Security.ComplyValue("ReferencingEventsHash",ReferencingEventsHash),                
                new Security.ComplyValue("RowTime",RowTime),
            };
            return properties;
        }

        /// <summary>
        /// Summary for display; it leaves out the ids and the hash.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetShortListProperties()
        {
            var properties = new List<Security.ComplyValue>
            {                 
                new Security.ComplyValue("ComplyInstanceName",ComplyInstanceName),
                new Security.ComplyValue("ServerName",ServerName),
                new Security.ComplyValue("NoOfEvents",NoOfEvents),
                new Security.ComplyValue("CreateTime",CreateTime),
                new Security.ComplyValue("StartTime",StartTime),
                new Security.ComplyValue("EndTime",EndTime),
                new Security.ComplyValue("Status",Status)};
            return properties;
        }
    }
}
