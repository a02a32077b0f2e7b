/*
 * Describes an availability group as a serializable data contract record and defines value
 * equality for it. Equals and GetHashCode both use only GroupId, Name and ClusterName. Records
 * from different reads that agree on those three are therefore treated as the same group, whatever
 * their Id, Enabled or timeout values.
 */
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAvailabilityGroup : MonitorPoco<MonitorAvailabilityGroup>, IEquatable<MonitorAvailabilityGroup>
    {
        [DataMember]
        public override Guid Id { get; set; }

        /// <summary>
        /// Mirrors Id under another name. It has no DataMember attribute, so the data contract
        /// serializer neither writes nor reads it.
        /// </summary>
        public Guid ParentAvailabilityGroupId => Id;
        [DataMember]
        public Guid GroupId { get; set; }
        [DataMember]
        public Guid WsfcClusterParent { get; set; }
        [DataMember]
        public string ClusterName { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int BackupPreference { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        [DataMember]
        [IgnoreBulk]
        public int FailureConditionLevel { get; set; }
        [DataMember]
        [IgnoreBulk]
        public int HealthCheckTimeout { get; set; }

        #region IEqualityComparer implementation

        public bool Equals(MonitorAvailabilityGroup other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // WsfcClusterParent, BackupPreference, Enabled and the two health settings are left
            // out, so a change to any of them alone keeps two records equal.
            if (GroupId.Equals(other.GroupId) && Name.Equals(other.Name) && ClusterName.Equals(other.ClusterName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            var hashGroupId = GroupId == default(Guid)
                ? 0
                : GroupId.GetHashCode();

            var hashName = Name == null
                ? 0
                : Name.GetHashCode();

            var hashClusterName = ClusterName == null
                ? 0
                : ClusterName.GetHashCode();

            #endregion IEqualityComparer implementation

            // Each null or default field adds 0 to the XOR, so a group with only Name set hashes
            // to the string hash of Name.
            return hashGroupId ^ hashName ^ hashClusterName;
        }

        public MonitorAvailabilityGroup()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorAvailabilityGroups";
    }
}
