/*
 * Describes one database in an availability setup as a serializable data contract record, keyed by
 * Id and tied to a parent through ParentId. Equality is by value over DatabaseId, DatabaseGroupId,
 * ReplicaId and DatabaseName. GetHashCode mixes exactly those four fields, so Id, ParentId and
 * AvailabilityGroupId play no part in either method.
 */
using SelsaRen.Monitor.Shared;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAvailabilityDatabase : MonitorPoco<MonitorAvailabilityDatabase>, IParent
    {
        [DataMember]
        public override Guid Id { get; set; }

        [DataMember]
        public Guid ParentId { get; set; }

        [DataMember]
        public int DatabaseId { get; set; }

        [DataMember]
        public Guid DatabaseGroupId { get; set; }

        [DataMember]
        public Guid AvailabilityGroupId { get; set; }

        [DataMember]
        public Guid ReplicaId { get; set; }

        [DataMember]
        public string DatabaseName { get; set; }

        #region IEqualityComparer implementation

        /// <summary>
        /// Two records that differ only in Id, ParentId or AvailabilityGroupId compare equal here.
        /// A null argument gives false, and the same reference gives true before any field is read.
        /// </summary>
        public bool Equals(MonitorAvailabilityDatabase other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (DatabaseId.Equals(other.DatabaseId)
                && DatabaseGroupId.Equals(other.DatabaseGroupId)
                && ReplicaId.Equals(other.ReplicaId)
                && DatabaseName.Equals(other.DatabaseName))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            var hashDatabaseId = DatabaseId == default(int)
                ? 0 : DatabaseId.GetHashCode();

            var hashDatabaseGroupId = DatabaseGroupId == default(Guid)
                ? 0 : DatabaseGroupId.GetHashCode();

            var hashReplicaId = ReplicaId == default(Guid)
                ? 0 : ReplicaId.GetHashCode();

            var hashDatabaseName = DatabaseName == null
                ? 0 : DatabaseName.GetHashCode();

            #endregion IEqualityComparer implementation

            // Fields at their default contribute 0, so the XOR leaves the other fields' hashes
            // unchanged. For example, DatabaseId 7 with every other field default or null yields
            // 7, because an int hashes to its own value.
            return hashDatabaseId ^ hashDatabaseGroupId ^ hashReplicaId ^ hashDatabaseName;
        }

        public MonitorAvailabilityDatabase()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorAvailabilityDatabases";
    }
}
