/*
 * Describes one availability replica as a serializable data contract record, tied to a parent and
 * a node through ParentId and ParentNodeId. Value equality uses ReplicaId, AvailabilityGroupId and
 * Instance, and GetHashCode uses the same three fields. The parent links, Enabled and the node
 * details can therefore change without two records ceasing to be equal.
 */
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAvailabilityReplica : MonitorPoco<MonitorAvailabilityReplica>, IEquatable<MonitorAvailabilityReplica>, IParent, IEnabled
    {
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        [Updatable]
        public Guid ParentId { get; set; }
        [DataMember]
        public Guid ReplicaId { get; set; }
        [DataMember]
        [Updatable]
        public Guid ParentNodeId { get; set; }
        [DataMember]
        public Guid AvailabilityGroupId { get; set; }
        [DataMember]
        public string Instance { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        /// <summary>
        /// NodeName and ReplicaMetadataId are serialized but take no part in equality or hashing.
        /// </summary>
        [DataMember]
        [IgnoreBulk]
        public string NodeName { get; set; }
        [DataMember]
        [IgnoreBulk]
        public string ReplicaMetadataId { get; set; }

        #region IEqualityComparer implementation

        public bool Equals(MonitorAvailabilityReplica other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // ParentNodeId is not compared, so the same replica reported under a different node
            // still counts as equal.
            if (ReplicaId.Equals(other.ReplicaId)
                && AvailabilityGroupId.Equals(other.AvailabilityGroupId)
                && Instance.Equals(other.Instance))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            var hashReplicaId = ReplicaId == default(Guid)
                ? 0
                : ReplicaId.GetHashCode();

            var hashGroupId = AvailabilityGroupId == default(Guid)
                ? 0
                : AvailabilityGroupId.GetHashCode();

            var hashInstance = Instance == null
                ? 0
                : Instance.GetHashCode();

            #endregion IEqualityComparer implementation

            // Default Guids and a null Instance each add 0, so the hash depends only on the fields
            // that are set. With all three unset, the result is 0.
            return hashReplicaId ^ hashGroupId ^ hashInstance;
        }

        public MonitorAvailabilityReplica()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorAvailabilityReplicas";
    }
}
