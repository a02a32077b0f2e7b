/*
 * Row type for SelsaRen.MonitorWaitTypes that describes one wait type by its name, with a
 * description, a category id, an optional supported server version and an importance flag.
 * Excluded is the only member marked [Updatable].
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	[Serializable]    
	[DataContract]
	public class MonitorWaitType : MonitorPoco<MonitorWaitType>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

        /// <summary>
        /// WaitTypeName
        /// </summary>
        [DataMember()]
        public string WaitTypeName { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember()]
        public string Description { get; set; }

        /// <summary>
        /// SupportedSQLServerVersion
        /// </summary>
        [DataMember()]
        public int? SupportedSQLServerVersion { get; set; }

        /// <summary>
        /// WaitCategoryId
        /// </summary>
        [DataMember()]
        public int WaitCategoryId { get; set; }

        /// <summary>
        /// Excluded
        /// </summary>
        [Updatable]
        [DataMember()]
        public bool Excluded { get; set; }

        /// <summary>
        /// IsImportant
        /// </summary>
        [DataMember()]
        public bool IsImportant { get; set; }

        /// <summary>
        /// Public static and not readonly, so any code can reassign the table name that callers
        /// read.
        /// </summary>
        public static string TABLE_NAME = "SelsaRen.MonitorWaitTypes";
    }
}
