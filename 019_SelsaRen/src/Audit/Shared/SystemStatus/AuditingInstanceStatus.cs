namespace SelsaRen.Audit.Shared.SystemStatus
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using StatusTypes;

    /// <summary>
    /// Status report of an auditing instance, sent over WCF; only DataMember members are carried.
    /// </summary>
    [DataContract]
    public class AuditingInstanceStatus : InstanceStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditingInstanceStatus"/> class.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        public AuditingInstanceStatus(InstanceId instanceId)
            : base(instanceId)
        {
            // Starts with an empty problem list so callers can add without a null check.
            Problems = new List<StatusProblem>();
        }

        /// <summary>
        /// Gets or sets the auditing application status.
        /// </summary>
        /// <value>The auditing application status.</value>
        [DataMember]
        public AuditingApplicationStatus AuditingApplicationStatus { get; set; }

        /// <summary>
        /// Gets or sets the SQL server status.
        /// </summary>
        /// <value>The SQL server status.</value>
        [DataMember]
        public SqlServerStatus SqlServerStatus { get; set; }

        /// <summary>
        /// Gets or sets the temp folder disk status.
        /// </summary>
        /// <value>The temp folder disk status.</value>
        [DataMember]
        public DiskStatus TempFolderDiskStatus { get; set; }

        /// <summary>
        /// Gets the disk status info.
        /// </summary>
        /// <returns></returns>
        public DiskStatus GetDiskStatusInfo()
        {
            // Returns a copy of the temp folder status; throws if TempFolderDiskStatus was never
            // set.
            return TempFolderDiskStatus.Clone();
        }

        /// <summary>
        /// Gets the SQL server status info.
        /// </summary>
        /// <returns></returns>
        public SqlServerStatus GetSqlServerStatusInfo()
        {
            // Copy as above; throws if SqlServerStatus is null.
            return SqlServerStatus.Clone();
        }
    }
}
