/*
 * Captures a snapshot of another IBaseEntity: its row hash, row time, row version, object id,
 * table name and short property list. This lets the values travel without the source object.
 * GetProperties always returns an empty list, while GetShortListProperties hands back the list
 * captured at construction.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Security;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [KnownType(typeof(DateTimeOffset))]
    public class TamperedEntity : IBaseEntity
    {
        public TamperedEntity()
        { }

        private List<ComplyValue> m_shortProperties;

        /// <summary>
        /// Reads each value once. Later reassignment of the source's properties is not seen here,
        /// and SurrogateId, Deleted, IsDirty and ManagerContext are left at their defaults.
        /// </summary>
        public TamperedEntity(IBaseEntity baseEntity)
        {
            RowHash = baseEntity.RowHash;
            RowTime = baseEntity.RowTime;
            RowVersion = baseEntity.RowVersion;
            ObjectID = baseEntity.ObjectID;
            TableName = baseEntity.TableName;

            // The stored list is returned unchanged by GetShortListProperties, so every caller
            // receives this same list.
            m_shortProperties = baseEntity.GetShortListProperties();
        }
  
        public bool IsDirty
        {
            get;
            set;
        }

        public byte[] RowHash
        {
            get;
            set;
        }

        public DateTimeOffset RowTime
        {
            get;
            set;
        }

        public byte[] RowVersion
        {
            get;
            set;
        }

        public object ObjectID
        {
            get;
            set;
        }

        public Guid SurrogateId
        {
            get;
            set;
        }

        public bool Deleted
        {
            get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }

        public ManagerContext ManagerContext
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new empty list on each call, regardless of what the constructor received.
        /// </summary>
        public List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>();
        }

        /// <summary>
        /// Returns null when the parameterless constructor was used.
        /// </summary>
        public List<ComplyValue> GetShortListProperties()
        {
            return m_shortProperties;
        }
    }
}
