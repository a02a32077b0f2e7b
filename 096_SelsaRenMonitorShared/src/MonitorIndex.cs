/*
 * Describes one index on a monitored server as a serializable data contract record under a parent.
 * It names the index at three levels, database, table and index, each by numeric id and by name.
 * It also records the index type, uniqueness, primary key flag and data space type.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class MonitorIndex : MonitorPoco<MonitorIndex>, IParent
    {
        [DataMember]
        public override System.Guid Id { get; set; }
        [DataMember]
        public System.Guid ParentId { get; set; }

        [DataMember]
        [Updatable]
        public int DatabaseId { get; set; }
        [DataMember]
        [Updatable]
        public string DatabaseName { get; set; }

        [DataMember]
        [Updatable]
        public int TableId { get; set; }
        [DataMember]
        [Updatable]
        public string TableName { get; set; }

        [DataMember]
        [Updatable]
        public int IndexId { get; set; }
        [DataMember]
        [Updatable]
        public string IndexName { get; set; }
        /// <summary>
        /// Typed as MonitorIndexType from the CRD.Types namespace, the only property here that is
        /// not a system type.
        /// </summary>
        [DataMember]
        [Updatable]
        public MonitorIndexType IndexType { get; set; }
        [DataMember]
        [Updatable]
        public bool IsUnique { get; set; }
        [DataMember]
        [Updatable]
        public bool IsPrimaryKey { get; set; }
        /// <summary>
        /// Every property except Id and ParentId carries Updatable, Enabled included.
        /// </summary>
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        [DataMember]
        [Updatable]
        public string DataSpaceType { get; set; }

        public MonitorIndex()
        {
        }
        public static string TABLE_NAME = "SelsaRen.MonitorIndexes";
    }
}
