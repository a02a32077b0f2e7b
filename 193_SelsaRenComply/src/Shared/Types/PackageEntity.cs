using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SelsaRen.Comply.Shared.Progresses;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Security;
using SelsaRen.Comply.Shared.Managers;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// The main class representing a package entity
    /// </summary>
    [Entity(typeof(PackageManager), typeof(PackageProgress))]
    [BindingList(typeof(PackageEntity))]
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class PackageEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Table in which prepared packages are stored.
        /// </summary>
        public const string TABLE_NAME = @"SelsaRen.Package";

        private DateTimeOffset m_CreateTime;
        private DateTimeOffset m_startTime;
        private DateTimeOffset m_endTime;
        /// <summary>
        /// The hash is stored as HashType, so assigned arrays go through the implicit conversion
        /// and are padded to 32 bytes.
        /// </summary>
        private HashType m_ReferencingEventsHash;
        private int m_status;
        private long m_NoOfEvents = 0;
        private string m_complyInstanceName;
        private string m_ServerName;

        /// <summary>
        /// Hash of the events that belong to the package
        /// </summary>
        [Copy]
        public byte[] ReferencingEventsHash
        {
            get { return m_ReferencingEventsHash; }
            set
            {
                // Unlike the other setters, this always marks the entity dirty, even when the same
                // hash is assigned again.
                IsDirty = true;
                m_ReferencingEventsHash = value;
            }
        }

        /// <summary>
        /// The package creation time
        /// </summary>
        [Copy]
        public DateTimeOffset CreateTime
        {
            get { return m_CreateTime; }
            set
            {
                if (m_CreateTime != value) 
                    IsDirty = true; 
                m_CreateTime = value; 
            }
        }

        /// <summary>
        /// The end of the retention period for the events that belong to the prepared package
        /// </summary>
        [Copy]
        public DateTimeOffset EndTime
        {
            get { return m_endTime; }
            set
            {
                if (m_endTime != value) 
                    IsDirty = true; 
                m_endTime = value; 
            }
        }

        /// <summary>
        /// The start of the retention period for the events that belong to the prepared package
        /// </summary>
        [Copy]
        public DateTimeOffset StartTime
        {
            get { return m_startTime; }
            set
            {
                if (m_startTime != value) 
                    IsDirty = true; 
                m_startTime = value; 
            }
        }

        /// <summary>
        /// The status of the prepare package process
        /// </summary>
        [Copy]
        public int Status
        {
            get { return m_status; } 
            set
            {
                if (m_status != value) 
                    IsDirty = true;
                m_status = value;
            }
        }

        /// <summary>
        /// The number of events that belong to this prepared package
        /// </summary>
        [Copy]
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
        /// The name of the comply instance that prepared the package
        /// </summary>
        [Copy]
        public string ComplyInstanceName
        {
            get { return m_complyInstanceName; }
            set
            {
                if (m_complyInstanceName != value) 
                    IsDirty = true; 
                m_complyInstanceName = value;
            }
        }

        /// <summary>
        /// Instance name, identifier of the database instance
        /// </summary>
        public string ServerName
        {
            get { return m_ServerName; }
            set
            {
                // IsDirty is set only when the value changes. This property has no Copy attribute,
                // unlike the others.
                if (m_ServerName != value)
                    IsDirty = true;
                m_ServerName = value;
            }
        }

        public override string TableName => TABLE_NAME;

        /// <summary>
        /// Gets the list properties
        /// </summary>
        /// <returns>The list of properties</returns>
        public override List<ComplyValue> GetProperties()
        {
            // The full list includes the identifiers, the events hash and RowTime. The short list
            // below drops all of them.
            return new List<ComplyValue>
            {
                new ComplyValue("SurrogateId", SurrogateId),
                new ComplyValue("Id", Id),
                new ComplyValue("ComplyInstanceName", ComplyInstanceName),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("NoOfEvents", NoOfEvents),
                new ComplyValue("CreateTime", CreateTime),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EndTime", EndTime),
                new ComplyValue("Status", Status),
                new ComplyValue("ReferencingEventsHash", ReferencingEventsHash),
                new ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Gets the list properties
        /// </summary>
        /// <returns>The list of properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // This is the subset shown in short listings: the identity fields and the hash are
            // left out.
            return new List<ComplyValue>
            {
                new ComplyValue("ComplyInstanceName", ComplyInstanceName),
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("NoOfEvents", NoOfEvents),
                new ComplyValue("CreateTime", CreateTime),
                new ComplyValue("StartTime", StartTime),
                new ComplyValue("EndTime", EndTime),
                new ComplyValue("Status", Status)
            };
        }
    }
}
