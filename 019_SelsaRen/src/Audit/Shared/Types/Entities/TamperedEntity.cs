/*
 * Captures a snapshot of another IBaseEntity's identity: the constructor copies its row hash, row
 * time, row version, object id and table name, plus its short property list, which
 * GetShortListProperties then returns, while GetProperties always returns an empty list.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Security;

    [Serializable, KnownType(typeof(DateTimeOffset))]
    public class TamperedEntity : IBaseEntity
    {
        private List<ComplyValue> m_shortProperties;

        /// <summary>
        /// Leaves m_shortProperties null, so GetShortListProperties returns null for an instance
        /// built this way.
        /// </summary>
        public TamperedEntity()
        {
        }

        public TamperedEntity(IBaseEntity baseEntity)
        {
            RowHash = baseEntity.RowHash;
            RowTime = baseEntity.RowTime;
            RowVersion = baseEntity.RowVersion;
            ObjectID = baseEntity.ObjectID;
            TableName = baseEntity.TableName;

            // Called once here, so later edits to the source entity are not picked up.
            m_shortProperties = baseEntity.GetShortListProperties();
        }

        public bool Deleted { get; set; }

        public bool IsDirty { get; set; }

        public ManagerContext ManagerContext { get; set; }

        public object ObjectID { get; set; }

        public byte[] RowHash { get; set; }

        public DateTimeOffset RowTime { get; set; }

        public byte[] RowVersion { get; set; }

        public Guid SurrogateId { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>();
        }

        public List<ComplyValue> GetShortListProperties()
        {
            return m_shortProperties;
        }
    }
}
