namespace SelsaRen.Audit.Shared.SystemStatus
{
    /// <summary>
    /// This class contains data about SQL server status for specific connection string.
    /// </summary>
    public class SqlServerInfoResult
    {
        /// <summary>
        /// Result for one connection string; other fields stay at defaults, false and null, until
        /// filled in.
        /// </summary>
        public SqlServerInfoResult(string connectionString)
        {
            // The connection string is kept so each result can be matched to the server it
            // describes.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Gets or sets the name of the cluster.
        /// </summary>
        /// <value>The name of the cluster.</value>
        public string ClusterName { get; set; }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the exception message.
        /// </summary>
        /// <value>The exception message.</value>
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clustered.
        /// </summary>
        /// <value><c>true</c> if this instance is clustered; otherwise, <c>false</c>.</value>
        public bool IsClustered { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connectable.
        /// </summary>
        /// <value><c>true</c> if this instance is connectable; otherwise, <c>false</c>.</value>
        public bool IsConnectable { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        /// <value>The name of the node.</value>
        public string NodeName { get; set; }

        /// <summary>
        /// Gets or sets the physical memory.
        /// </summary>
        /// <value>The physical memory.</value>
        public string PhysicalMemory { get; set; }

        /// <summary>
        /// Gets or sets the processor count.
        /// </summary>
        /// <value>The processor count.</value>
        public string ProcessorCount { get; set; }

        /// <summary>
        /// Gets or sets the version string.
        /// </summary>
        /// <value>The version string.</value>
        public string VersionString { get; set; }
    }
}
