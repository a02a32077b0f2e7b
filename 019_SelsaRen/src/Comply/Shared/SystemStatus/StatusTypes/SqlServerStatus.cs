namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Reachability and cluster details of one database server, read through its connection string.
    /// </summary>
    [DataContract]
    public class SqlServerStatus : Status
    {
        #region Constructors

        public SqlServerStatus(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public string ClusterName { get; set; }

        /// <summary>
        /// The connection string is a data member, so it is included whenever this status is
        /// serialized.
        /// </summary>
        [DataMember]
        public string ConnectionString { get; set; }

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public bool IsClustered { get; set; }

        [DataMember]
        public bool IsConnectable { get; set; }

        public override StatusType Type => StatusType.SqlServerConnectivity;

        [DataMember(Name = "Type")]
        private StatusType TypeData
        {
            get { return this.Type; }
            set { }
        }

        [DataMember]
        public string VersionString { get; set; }

        #endregion Properties

        #region Methods

        public SqlServerStatus Clone()
        {
            return new SqlServerStatus(this.ConnectionString)
                   {
                       ExceptionMessage = this.ExceptionMessage,
                       IsConnectable = this.IsConnectable,
                       VersionString = this.VersionString,
                       ClusterName = this.ClusterName,
                       IsClustered = this.IsClustered
                   };
        }

        /// <summary>
        /// Overwrites every field with the result of a fresh query through SqlHelper.
        /// </summary>
        public override void Refresh()
        {
            var info = SqlHelper.GetSqlServerInfo(this.ConnectionString);
            this.IsConnectable = info.IsConnectable;
            this.VersionString = info.VersionString;
            this.IsClustered = info.IsClustered;
            this.ClusterName = info.ClusterName;
            this.ExceptionMessage = info.ExceptionMessage;
        }

        #endregion Methods
    }
}
