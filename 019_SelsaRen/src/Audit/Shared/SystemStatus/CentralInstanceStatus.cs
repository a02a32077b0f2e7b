namespace SelsaRen.Audit.Shared.SystemStatus
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using StatusTypes;

    /// <summary>
    /// Status report of a central instance, sent over WCF; only members marked DataMember are
    /// carried.
    /// </summary>
    [DataContract]
    public class CentralInstanceStatus : InstanceStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CentralInstanceStatus"/> class.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        public CentralInstanceStatus(InstanceId instanceId) : base(instanceId)
        {
            // Starts with an empty problem list so callers can add without a null check.
            Problems = new List<StatusProblem>();
        }

        /// <summary>
        /// Gets or sets the central application status.
        /// </summary>
        /// <value>The central application status.</value>
        [DataMember]
        public CentralApplicationStatus CentralApplicationStatus { get; set; }

        /// <summary>
        /// Gets or sets the packages folder disk status.
        /// </summary>
        /// <value>The packages folder disk status.</value>
        [DataMember]
        public DiskStatus PackagesFolderDiskStatus { get; set; }

        /// <summary>
        /// Gets or sets the SQL server status.
        /// </summary>
        /// <value>The SQL server status.</value>
        [DataMember]
        public SqlServerStatus SqlServerStatus { get; set; }

        /// <summary>
        /// Gets the disk status info.
        /// </summary>
        /// <returns></returns>
        public DiskStatus GetDiskStatusInfo()
        {
            // Returns a copy so callers cannot change the stored status; throws if
            // PackagesFolderDiskStatus was never set.
            return PackagesFolderDiskStatus.Clone();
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
