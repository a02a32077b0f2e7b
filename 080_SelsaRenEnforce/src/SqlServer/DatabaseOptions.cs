using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Corresponds to Domain="DatabaseOptions"
    /// </summary>
    public sealed class DatabaseOptions
    {
        /// <summary>
        /// Taken once in the constructor. All getters read this same SMO options object.
        /// </summary>
        private readonly Microsoft.SqlServer.Management.Smo.DatabaseOptions smoOptions;

        /// <summary>
        /// db must have a non-null SmoDatabase, because its DatabaseOptions is read here.
        /// </summary>
        internal DatabaseOptions(Database db)
        {
            Parent = db;
            smoOptions = Parent.SmoDatabase.DatabaseOptions;
        }

        /// <summary>
        /// Determines the default nullability of new columns.
        /// </summary>
        public bool AnsiNullDefault
        {
            get { return smoOptions.AnsiNullDefault; }
        }

        /// <summary>
        /// Determines how Transact-SQL handles equals (=) and not equal to (&lt;&gt;) comparisons.
        /// </summary>
        public bool AnsiNullsEnabled
        {
            get { return smoOptions.AnsiNullsEnabled; }
        }

        /// <summary>
        /// Corresponds to T-SQL fragment ANSI_PADDING
        /// </summary>
        public bool AnsiPaddingEnabled
        {
            get { return smoOptions.AnsiPaddingEnabled; }
        }

        /// <summary>
        /// Controls standard behavior for several error conditions.
        /// </summary>
        public bool AnsiWarningsEnabled
        {
            get { return smoOptions.AnsiWarningsEnabled; }
        }

        /// <summary>
        /// Terminates a query when an overflow or divide-by-zero error occurs during query execution.
        /// </summary>
        public bool ArithmeticAbortEnabled
        {
            get { return smoOptions.ArithmeticAbortEnabled; }
        }

        /// <summary>
        /// Shuts down the database cleanly and frees all resources when the last user exits.
        /// </summary>
        public bool AutoClose
        {
            get { return smoOptions.AutoClose; }
        }

        /// <summary>
        /// Automatically creates statistics on columns referenced in a query's WHERE clause predicate.
        /// </summary>
        public bool AutoCreateStatistics
        {
            get { return smoOptions.AutoCreateStatistics; }
        }

        /// <summary>
        /// Enables or disables automatic shrinking of database files.
        /// </summary>
        public bool AutoShrink
        {
            get { return smoOptions.AutoShrink; }
        }

        /// <summary>
        /// Automatically updates query optimization statistics when they are out-of-date.
        /// </summary>
        public bool AutoUpdateStatistics
        {
            get { return smoOptions.AutoUpdateStatistics; }
        }

        /// <summary>
        /// Enables you to specify that statistics be updated asynchronously.
        /// </summary>
        /// <seealso cref="AutoUpdateStatistics"/>
        public bool AutoUpdateStatisticsAsync
        {
            get
            {
                // The version check comes before any SMO read. On a server older than 2005 this
                // returns false instead of asking SMO for the property.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return false;

                return smoOptions.AutoUpdateStatisticsAsync;
            }
        }

        /// <summary>
        /// When True, enables the broker functionality and creates a Service Broker message delivery infrastructure in the database.
        /// </summary>
        public bool BrokerEnabled
        {
            get
            {
                // Same version gate as AutoUpdateStatisticsAsync. A pre-2005 server reports false
                // rather than reading the SMO value.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return false;

                return smoOptions.BrokerEnabled;
            }
        }

        public bool CloseCursorsOnCommitEnabled
        {
            get { return smoOptions.CloseCursorsOnCommitEnabled; }
        }

        /// <summary>
        /// Controls the behavior of the concatenation operator ( + ) when an operand is NULL.
        /// </summary>
        public bool ConcatenateNullYieldsNull
        {
            get { return smoOptions.ConcatenateNullYieldsNull; }
        }

        /// <summary>
        /// Determines or indicates whether the cross-database ownership chaining option is enabled.
        /// </summary>
        public bool DatabaseOwnershipChaining
        {
            get { return smoOptions.DatabaseOwnershipChaining; }
        }

        /// <summary>
        /// Corresponds to T-SQL fragment DATE_CORRELATION_OPTIMIZATION
        /// </summary>
        public bool DateCorrelationOptimization
        {
            get
            {
                // Pre-2005 servers give false without touching the SMO property.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return false;
                return smoOptions.DateCorrelationOptimization;
            }
        }

        /// <summary>
        /// Gets a Boolean value that determines whether query parameterization is forced.
        /// </summary>
        public bool IsParameterizationForced
        {
            get
            {
                // Pre-2005 servers give false without touching the SMO property.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return false;
                return smoOptions.IsParameterizationForced;
            }
        }

        /// <summary>
        /// Enables the setting of cursors as LOCAL by default.
        /// </summary>
        public bool LocalCursorsDefault
        {
            get { return smoOptions.LocalCursorsDefault; }
        }

        /// <summary>
        /// Corresponds to T-SQL fragment MIRRORING_REDO_QUEUE_MAX_SIZE
        /// </summary>
        public int MirroringRedoQueueMaxSize
        {
            get
            {
                // The result is 0 when either the server is pre-2005 or mirroring is off for this
                // database. So 0 does not tell a caller which of the two cases applies, and it
                // cannot be told apart from a real setting of 0 either.
                if (!Parent.Parent.IsSql2005OrGreater || !Parent.IsMirroringEnabled)
                    return 0;
                return smoOptions.MirroringRedoQueueMaxSize;
            }
        }

        /// <summary>
        /// Gets a numeric value that determines the time interval for database mirroring timeouts.
        /// </summary>
        public int MirroringTimeout
        {
            get
            {
                // Same double gate as MirroringRedoQueueMaxSize. The result is 0 for a pre-2005
                // server or when mirroring is not enabled.
                if (!Parent.Parent.IsSql2005OrGreater || !Parent.IsMirroringEnabled)
                    return 0;
                return smoOptions.MirroringTimeout;
            }
        }

        /// <summary>
        /// For backward compatibility only.
        /// </summary>
        public bool NumericRoundAbortEnabled
        {
            get { return smoOptions.NumericRoundAbortEnabled; }
        }

        /// <summary>
        /// Determines checksum protection between the SQL Server database engine and the disk storage system.
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.PageVerify PageVerify
        {
            get { return smoOptions.PageVerify; }
        }

        /// <summary>
        /// Gets the database parent of current SMO object.
        /// </summary>
        public Database Parent { get; }

        /// <summary>
        /// Corresponds to T-SQL fragment QUOTED_IDENTIFIER
        /// </summary>
        public bool QuotedIdentifiersEnabled
        {
            get { return smoOptions.QuotedIdentifiersEnabled; }
        }

        /// <summary>
        /// Shows whether database is readonly.
        /// </summary>
        public bool ReadOnly
        {
            get { return smoOptions.ReadOnly; }
        }

        /// <summary>
        /// Controls the recovery model for the database.
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.RecoveryModel RecoveryModel
        {
            get { return smoOptions.RecoveryModel; }
        }

        /// <summary>
        /// Handles firing of AFTER triggers for INSERT, UPDATE and DELETE.
        /// </summary>
        public bool RecursiveTriggersEnabled
        {
            get { return smoOptions.RecursiveTriggersEnabled; }
        }

        /// <summary>
        /// Corresponds to T-SQL fragment SNAPSHOT_ISOLATION
        /// </summary>
        public Microsoft.SqlServer.Management.Smo.SnapshotIsolationState SnapshotIsolationState
        {
            get
            {
                // Pre-2005 servers report Disabled instead of reading SMO. Rules comparing against
                // Disabled will treat those servers as having snapshot isolation off.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return Microsoft.SqlServer.Management.Smo.SnapshotIsolationState.Disabled;
                return smoOptions.SnapshotIsolationState;
            }
        }

        /// <summary>
        /// Gets whether SQL Server user-defined functions, views, and stored procedures can access resources outside the database, such as other databases on the same server or network resources.
        ///
        /// By default, False is set. Trustworthy connections are available for server instances running SQL Server.
        /// </summary>
        public bool Trustworthy
        {
            get
            {
                // Pre-2005 servers report false, the same value as the documented default.
                if (!Parent.Parent.IsSql2005OrGreater)
                    return false;
                return smoOptions.Trustworthy;
            }
        }

        /// <summary>
        /// Sets restricted database access modes.
        /// </summary>
        public DatabaseUserAccess UserAccess
        {
            get { return (DatabaseUserAccess)smoOptions.UserAccess; }
        }
    }
}
