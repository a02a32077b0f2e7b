/*
 * Exposes a SQL Server instance's server-wide configuration options as a read-only set of
 * ConfigProperty objects, built from a Server by code in the same assembly. The internal
 * constructor reads the SMO Configuration object from the server's SmoServer. It wraps each SMO
 * ConfigProperty in a new ConfigProperty and stores most of them in get-only auto-properties.
 * Because those properties have no setter, the set of wrappers is fixed once construction
 * finishes. Any re-reading or changing of an option's value is left to ConfigProperty itself.
 */
namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Sealed and constructible only inside this assembly, so every instance comes from the
    /// internal constructor, and every public property holds a wrapper created with new, never
    /// null.
    /// </summary>
    public sealed class Configuration
    {
        /// <summary>
        /// Assigned in the constructor in the same pass as the public properties; these five
        /// wrappers are reachable only from inside this class.
        /// </summary>
        private ConfigProperty filestreamAccessLevel;
        private ConfigProperty inDoubtTransactionResolution;
        private ConfigProperty serverTriggerRecursionEnabled;
        private ConfigProperty showAdvancedOptions;
        private ConfigProperty userOptions;

        /// <summary>
        /// aServer must be non-null with a usable SmoServer; otherwise the first dereference throws
        /// and no Configuration is produced, so callers never see a half-filled instance.
        /// </summary>
        internal Configuration(Server aServer)
        {
            // Holding the SMO object in a local means every wrapper below is built from the same
            // Configuration instance instead of reading the SmoServer property again for each
            // option.
            Microsoft.SqlServer.Management.Smo.Configuration smoConfiguration =
                aServer.SmoServer.Configuration;
            // Each assignment builds an independent wrapper around one SMO ConfigProperty. A new
            // option needs both a line here and a get-only property below, because a get-only
            // auto-property can only be assigned in a constructor.
            AdHocDistributedQueriesEnabled = new ConfigProperty(smoConfiguration.AdHocDistributedQueriesEnabled);
            Affinity64IOMask = new ConfigProperty(smoConfiguration.Affinity64IOMask);
            Affinity64Mask = new ConfigProperty(smoConfiguration.Affinity64Mask);
            AffinityIOMask = new ConfigProperty(smoConfiguration.AffinityIOMask);
            AffinityMask = new ConfigProperty(smoConfiguration.AffinityMask);
            AgentXPsEnabled = new ConfigProperty(smoConfiguration.AgentXPsEnabled);
            AllowUpdates = new ConfigProperty(smoConfiguration.AllowUpdates);
            BlockedProcessThreshold = new ConfigProperty(smoConfiguration.BlockedProcessThreshold);
            C2AuditMode = new ConfigProperty(smoConfiguration.C2AuditMode);
            CommonCriteriaComplianceEnabled = new ConfigProperty(smoConfiguration.CommonCriteriaComplianceEnabled);
            CostThresholdForParallelism = new ConfigProperty(smoConfiguration.CostThresholdForParallelism);
            CrossDBOwnershipChaining = new ConfigProperty(smoConfiguration.CrossDBOwnershipChaining);
            CursorThreshold = new ConfigProperty(smoConfiguration.CursorThreshold);
            DatabaseMailEnabled = new ConfigProperty(smoConfiguration.DatabaseMailEnabled);
            DefaultBackupCompression = new ConfigProperty(smoConfiguration.DefaultBackupCompression);
            DefaultFullTextLanguage = new ConfigProperty(smoConfiguration.DefaultFullTextLanguage);
            DefaultLanguage = new ConfigProperty(smoConfiguration.DefaultLanguage);
            DefaultTraceEnabled = new ConfigProperty(smoConfiguration.DefaultTraceEnabled);
            DisallowResultsFromTriggers = new ConfigProperty(smoConfiguration.DisallowResultsFromTriggers);
            ExtensibleKeyManagementEnabled = new ConfigProperty(smoConfiguration.ExtensibleKeyManagementEnabled);
            // One of the five options stored in a lower-case private field instead of a public
            // property.
            filestreamAccessLevel = new ConfigProperty(smoConfiguration.FilestreamAccessLevel);
            FillFactor = new ConfigProperty(smoConfiguration.FillFactor);
            FullTextCrawlBandwidthMax = new ConfigProperty(smoConfiguration.FullTextCrawlBandwidthMax);
            FullTextCrawlBandwidthMin = new ConfigProperty(smoConfiguration.FullTextCrawlBandwidthMin);
            // FullTextCrawlRangeMaxMin is filled from SMO's FullTextCrawlRangeMax member.
            FullTextCrawlRangeMaxMin = new ConfigProperty(smoConfiguration.FullTextCrawlRangeMax);
            FullTextNotifyBandwidthMax = new ConfigProperty(smoConfiguration.FullTextNotifyBandwidthMax);
            FullTextNotifyBandwidthMin = new ConfigProperty(smoConfiguration.FullTextNotifyBandwidthMin);
            IndexCreateMemory = new ConfigProperty(smoConfiguration.IndexCreateMemory);
            inDoubtTransactionResolution = new ConfigProperty(smoConfiguration.InDoubtTransactionResolution);
            IsSqlClrEnabled = new ConfigProperty(smoConfiguration.IsSqlClrEnabled);
            LightweightPooling = new ConfigProperty(smoConfiguration.LightweightPooling);
            Locks = new ConfigProperty(smoConfiguration.Locks);
            MaxDegreeOfParallelism = new ConfigProperty(smoConfiguration.MaxDegreeOfParallelism);
            MaxServerMemory = new ConfigProperty(smoConfiguration.MaxServerMemory);
            MaxWorkerThreads = new ConfigProperty(smoConfiguration.MaxWorkerThreads);
            MediaRetention = new ConfigProperty(smoConfiguration.MediaRetention);
            MinMemoryPerQuery = new ConfigProperty(smoConfiguration.MinMemoryPerQuery);
            MinServerMemory = new ConfigProperty(smoConfiguration.MinServerMemory);
            NestedTriggers = new ConfigProperty(smoConfiguration.NestedTriggers);
            NetworkPacketSize = new ConfigProperty(smoConfiguration.NetworkPacketSize);
            OleAutomationProceduresEnabled = new ConfigProperty(smoConfiguration.OleAutomationProceduresEnabled);
            OpenObjects = new ConfigProperty(smoConfiguration.OpenObjects);
            OptimizeAdhocWorkloads = new ConfigProperty(smoConfiguration.OptimizeAdhocWorkloads);
            PrecomputeRank = new ConfigProperty(smoConfiguration.PrecomputeRank);
            PriorityBoost = new ConfigProperty(smoConfiguration.PriorityBoost);
            ProtocolHandlerTimeout = new ConfigProperty(smoConfiguration.ProtocolHandlerTimeout);
            QueryGovernorCostLimit = new ConfigProperty(smoConfiguration.QueryGovernorCostLimit);
            QueryWait = new ConfigProperty(smoConfiguration.QueryWait);
            RecoveryInterval = new ConfigProperty(smoConfiguration.RecoveryInterval);
            RemoteAccess = new ConfigProperty(smoConfiguration.RemoteAccess);
            RemoteDacConnectionsEnabled = new ConfigProperty(smoConfiguration.RemoteDacConnectionsEnabled);
            RemoteLoginTimeout = new ConfigProperty(smoConfiguration.RemoteLoginTimeout);
            RemoteProcTrans = new ConfigProperty(smoConfiguration.RemoteProcTrans);
            RemoteQueryTimeout = new ConfigProperty(smoConfiguration.RemoteQueryTimeout);
            ReplicationMaxTextSize = new ConfigProperty(smoConfiguration.ReplicationMaxTextSize);
            ReplicationXPsEnabled = new ConfigProperty(smoConfiguration.ReplicationXPsEnabled);
            ScanForStartupProcedures = new ConfigProperty(smoConfiguration.ScanForStartupProcedures);
            SetWorkingSetSize = new ConfigProperty(smoConfiguration.SetWorkingSetSize);
            serverTriggerRecursionEnabled = new ConfigProperty(smoConfiguration.ServerTriggerRecursionEnabled);
            showAdvancedOptions = new ConfigProperty(smoConfiguration.ShowAdvancedOptions);
            SmoAndDmoXPsEnabled = new ConfigProperty(smoConfiguration.SmoAndDmoXPsEnabled);
            SqlMailXPsEnabled = new ConfigProperty(smoConfiguration.SqlMailXPsEnabled);
            TransformNoiseWords = new ConfigProperty(smoConfiguration.TransformNoiseWords);
            TwoDigitYearCutoff = new ConfigProperty(smoConfiguration.TwoDigitYearCutoff);
            UserConnections = new ConfigProperty(smoConfiguration.UserConnections);
            userOptions = new ConfigProperty(smoConfiguration.UserOptions);
            // After this last assignment every get-only property and private field of the class
            // holds a wrapper.
            XPCmdShellEnabled = new ConfigProperty(smoConfiguration.XPCmdShellEnabled);
        }

        #region Properties

        /// <summary>
        /// Each property below is a get-only auto-property set once in the constructor, so callers
        /// receive the same ConfigProperty instance on every read for the life of this
        /// Configuration.
        /// </summary>
        public ConfigProperty AdHocDistributedQueriesEnabled
        {
            get;
        }

        public ConfigProperty Affinity64IOMask
        {
            get;
        }

        public ConfigProperty Affinity64Mask
        {
            get;
        }

        public ConfigProperty AffinityIOMask
        {
            get;
        }

        public ConfigProperty AffinityMask
        {
            get;
        }

        public ConfigProperty AgentXPsEnabled
        {
            get;
        }

        public ConfigProperty AllowUpdates
        {
            get;
        }

        public ConfigProperty BlockedProcessThreshold
        {
            get;
        }

        public ConfigProperty C2AuditMode
        {
            get;
        }

        public ConfigProperty CommonCriteriaComplianceEnabled
        {
            get;
        }

        /// <summary>
        /// Works together with MaxDegreeOfParallelism: SQL Server considers a parallel plan only
        /// for queries whose estimated cost exceeds this threshold.
        /// </summary>
        public ConfigProperty CostThresholdForParallelism
        {
            get;
        }

        public ConfigProperty CrossDBOwnershipChaining
        {
            get;
        }

        public ConfigProperty CursorThreshold
        {
            get;
        }

        public ConfigProperty DatabaseMailEnabled
        {
            get;
        }

        public ConfigProperty DefaultBackupCompression
        {
            get;
        }

        public ConfigProperty DefaultFullTextLanguage
        {
            get;
        }

        public ConfigProperty DefaultLanguage
        {
            get;
        }

        public ConfigProperty DefaultTraceEnabled
        {
            get;
        }

        public ConfigProperty DisallowResultsFromTriggers
        {
            get;
        }

        public ConfigProperty ExtensibleKeyManagementEnabled
        {
            get;
        }

        /// <summary>
        /// Wraps the server-wide default fill factor used when an index does not give its own; SQL
        /// Server treats 0 and 100 the same, as completely full pages.
        /// </summary>
        public ConfigProperty FillFactor
        {
            get;
        }

        public ConfigProperty FullTextCrawlBandwidthMax
        {
            get;
        }

        public ConfigProperty FullTextCrawlBandwidthMin
        {
            get;
        }

        public ConfigProperty FullTextCrawlRangeMaxMin
        {
            get;
        }

        public ConfigProperty FullTextNotifyBandwidthMax
        {
            get;
        }

        public ConfigProperty FullTextNotifyBandwidthMin
        {
            get;
        }

        public ConfigProperty IndexCreateMemory
        {
            get;
        }

        public ConfigProperty IsSqlClrEnabled
        {
            get;
        }

        public ConfigProperty LightweightPooling
        {
            get;
        }

        public ConfigProperty Locks
        {
            get;
        }

        /// <summary>
        /// Wraps 'max degree of parallelism'; a value of 0 lets SQL Server use all available
        /// processors, and 1 disables parallel plans.
        /// </summary>
        public ConfigProperty MaxDegreeOfParallelism
        {
            get;
        }

        /// <summary>
        /// Wraps 'max server memory (MB)'; MinServerMemory is a separate wrapper, so any check that
        /// the minimum does not exceed the maximum has to compare the two instances.
        /// </summary>
        public ConfigProperty MaxServerMemory
        {
            get;
        }

        public ConfigProperty MaxWorkerThreads
        {
            get;
        }

        public ConfigProperty MediaRetention
        {
            get;
        }

        public ConfigProperty MinMemoryPerQuery
        {
            get;
        }

        public ConfigProperty MinServerMemory
        {
            get;
        }

        public ConfigProperty NestedTriggers
        {
            get;
        }

        public ConfigProperty NetworkPacketSize
        {
            get;
        }

        public ConfigProperty OleAutomationProceduresEnabled
        {
            get;
        }

        public ConfigProperty OpenObjects
        {
            get;
        }

        public ConfigProperty OptimizeAdhocWorkloads
        {
            get;
        }

        public ConfigProperty PrecomputeRank
        {
            get;
        }

        public ConfigProperty PriorityBoost
        {
            get;
        }

        public ConfigProperty ProtocolHandlerTimeout
        {
            get;
        }

        public ConfigProperty QueryGovernorCostLimit
        {
            get;
        }

        public ConfigProperty QueryWait
        {
            get;
        }

        public ConfigProperty RecoveryInterval
        {
            get;
        }

        public ConfigProperty RemoteAccess
        {
            get;
        }

        public ConfigProperty RemoteDacConnectionsEnabled
        {
            get;
        }

        public ConfigProperty RemoteLoginTimeout
        {
            get;
        }

        public ConfigProperty RemoteProcTrans
        {
            get;
        }

        public ConfigProperty RemoteQueryTimeout
        {
            get;
        }

        public ConfigProperty ReplicationMaxTextSize
        {
            get;
        }

        public ConfigProperty ReplicationXPsEnabled
        {
            get;
        }

        public ConfigProperty ScanForStartupProcedures
        {
            get;
        }

        public ConfigProperty SetWorkingSetSize
        {
            get;
        }

        public ConfigProperty SmoAndDmoXPsEnabled
        {
            get;
        }

        public ConfigProperty SqlMailXPsEnabled
        {
            get;
        }

        public ConfigProperty TransformNoiseWords
        {
            get;
        }

        /// <summary>
        /// Wraps 'two digit year cutoff'; with a cutoff of 2049, a two-digit year 49 is read as
        /// 2049 and 50 as 1950.
        /// </summary>
        public ConfigProperty TwoDigitYearCutoff
        {
            get;
        }

        /// <summary>
        /// Wraps 'user connections'; a value of 0 lets SQL Server allow its maximum number of
        /// connections.
        /// </summary>
        public ConfigProperty UserConnections
        {
            get;
        }

        /// <summary>
        /// Wraps the xp_cmdshell option; like the other Enabled and XPsEnabled wrappers here, it is
        /// an on/off setting that SQL Server holds as 0 or 1.
        /// </summary>
        public ConfigProperty XPCmdShellEnabled
        {
            get;
        }
        #endregion

    }
}
