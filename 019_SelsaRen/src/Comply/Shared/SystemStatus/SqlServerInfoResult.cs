/*
 * Carries the result of probing a SQL Server through a connection string. Only the connection
 * string is set by the constructor; every other property is filled in by the caller.
 */
namespace SelsaRen.Comply.Shared.SystemStatus
{
    public class SqlServerInfoResult
    {
        public SqlServerInfoResult(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public string ClusterName { get; set; }
        public string ConnectionString { get; set; }
        public string ExceptionMessage { get; set; }
        public bool IsClrEnabled { get; set; }
        public bool IsClustered { get; set; }
        public bool IsConnectable { get; set; }
        public string NodeName { get; set; }
        public string VersionString { get; set; }
    }
}
