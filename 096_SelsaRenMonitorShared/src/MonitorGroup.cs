/*
 * Describes a monitoring group as a serializable data contract record, with an optional link to an
 * availability group through the nullable AvailabilityGroupId.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorGroup : MonitorPoco<MonitorGroup>, IEnabled, IGroup
    {
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        [Updatable]
        public string GroupName { get; set; }
        [DataMember]
        [Updatable]
        public Guid GroupId { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public Nullable<Guid> AvailabilityGroupId { get; set; }

        /// <summary>
        /// Aliases GroupId in both directions: setting ParentId writes GroupId, so the two never
        /// differ. It has no DataMember attribute, so it is not serialized separately.
        /// </summary>
        public Guid ParentId
        {
            get { return GroupId; }
            set { GroupId = value; }
        }

        /// <summary>
        ///     Gets the <see cref="GroupName"/>
        /// </summary>
        public string Name
        {
            get
            {
                return GroupName;
            }
        }

        public MonitorGroup()
        {
        }
        public static string TABLE_NAME = "SelsaRen.MonitorGroups";
    }
}
