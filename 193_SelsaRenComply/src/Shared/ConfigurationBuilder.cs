using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Builder that should be used to crate or modify Configuration instance
    /// which is available by using BuildConfiguration method.
    /// </summary>
    public sealed class ConfigurationBuilder
    {
        // Needed so we exclude CRD database from auditing
        private bool m_excludeCrdFromAuditing;
        /// <summary>
        /// Created lazily by the DatabasesConfiguration getter, which also seeds the system
        /// database filters on first access.
        /// </summary>
        private Dictionary<SqlObjectName, DatabaseAuditingConfigurationBuilder> m_databasesConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationBuilder"/> class.
        /// </summary>
        /// <param name="data">The instance data.</param>
        /// <param name="excludeCrdFromAuditing">if set to <c>true</c> [exclude CRD from auditing].</param>
        public ConfigurationBuilder(InstanceData data, bool excludeCrdFromAuditing)
        {
            SelsaRen.Comply.Shared.Helpers.CodeContract.ArgumentNotNull(data, "data");

            // Copied once at construction; later changes to the instance data are not reflected in
            // this builder.
            IsCentralComply = data.Instance.IsCentral;
            m_excludeCrdFromAuditing = excludeCrdFromAuditing;

            // Each working folder comes from the instance data by name; Validate later tries to
            // create every one of them and throws if any cannot be created.
            ActiveTraceFilePath = data.GetFolder("ActiveTraces");
            ReceivedPackagesPath = data.GetFolder("ReceivedPackages");
            ReceivingPackagesPath = data.GetFolder("ReceivingPackages");
            QuarantinedFilesPath = data.GetFolder("Quarantine");
            PackagesPath = data.GetFolder("Packages");

            // Trace auditing connects to tempdb by default. If no candidate connection string is
            // found this is the empty string, never null.
            TraceAuditingConnectionString = GetDefaultConnectionString(data.Instance.Name, "tempdb");

            // ToList gives this builder its own list, so edits here never touch the shared default
            // category array.
            ServerAuditedCategories = DefaultConfigurationValues.AUDITED_SQL_OPERATION_CATEGORIES.ToList();
            IsStopped = false;
            IsActivated = true;
            ShutdownOnErrorTracing = true;
            AuditAllNewDatabasesDetected = false;
            // New objects are audited by default while new databases are not; the tamper proof
            // default turns both on.
            AuditAllNewObjectsDetected = true;

            AlertingConfiguration = new AlertingConfiguration();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationBuilder"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        public ConfigurationBuilder(Configuration config)
        {
            // The copy constructor does not take the CRD exclusion flag, so
            // m_excludeCrdFromAuditing stays false here.
            SelsaRen.Comply.Shared.Helpers.CodeContract.ArgumentNotNull(config, "config");

            ActiveTraceFilePath = config.ActiveTraceFilePath;
            PackagesPath = config.PackagesPath;
            ReceivedPackagesPath = config.ReceivedPackagesPath;
            ReceivingPackagesPath = config.ReceivingPackagesPath;
            QuarantinedFilesPath = config.QuarantinedFilesPath;

            TraceAuditingConnectionString = config.TraceAuditingConnectionString;

            ServerAuditedCategories = config.ServerAuditedCategories.ToList();

            IsCentralComply = config.IsCentralComply;

            IsStopped = config.IsStopped;
            IsActivated = config.IsActivated;
            ShutdownOnErrorTracing = config.ShutdownOnErrorTracing;
            AuditAllNewDatabasesDetected = config.AuditAllNewDatabasesDetected;
            AuditAllNewObjectsDetected = config.AuditAllNewObjectsDetected;
            // ExcludeSystemObjects is copied here but never set by the InstanceData constructor,
            // where it keeps the default false.
            ExcludeSystemObjects = config.ExcludeSystemObjects;

            // The first access to DatabasesConfiguration seeds master, model, tempdb and msdb. The
            // loop then overwrites any of them that the stored configuration also contains.
            foreach (var entry in config.DatabasesConfigurations)
            {
                // Each database builder is a fresh copy, so editing it leaves the source
                // configuration unchanged.
                this.DatabasesConfiguration[entry.Key] = new DatabaseAuditingConfigurationBuilder(entry.Value);
            }

            // The alerting configuration is shared by reference, not copied.
            AlertingConfiguration = config.AlertingConfiguration;
        }

        /// <summary>
        /// System databases are keyed by name only, with an empty second part and
        /// SqlObjectType.None. An existing entry with the same key is replaced.
        /// </summary>
        private void CreateSpecialDatabaseFilter(string databaseName, FilterOption option, bool changeable = false)
        {
            DatabaseAuditingConfigurationBuilder builder = new DatabaseAuditingConfigurationBuilder();
            builder.DatabaseFilterOption = option;
            builder.FilterChangeable = changeable;

            // Uses the property, not the field, so this must only run after
            // m_databasesConfiguration has been assigned, as in the getter.
            DatabasesConfiguration[new SqlObjectName(databaseName, "", SqlObjectType.None)] = builder;
        }

        /// <summary>
        /// Builds the configuration based on current values in builder data members.
        /// </summary>
        /// <returns>Built Configuration instance</returns>
        public Configuration BuildConfiguration()
        {
            return new Configuration(this);
        }


        /// <summary>
        /// Builds the default configuration.
        /// </summary>
        /// <param name="data">The instance data.</param>
        /// <param name="excludeCrdFromAuditing">if set to <c>true</c> [exclude CRD from auditing].</param>
        /// <returns></returns>
        public static Configuration BuildDefaultConfiguration(InstanceData data, bool excludeCrdFromAuditing)
        {
            return new Configuration(new ConfigurationBuilder(data, excludeCrdFromAuditing));
        }

        /// <summary>
        /// Builds the default tamper proof configuration.
        /// </summary>
        /// <param name="data">The instance data.</param>
        /// <param name="excludeCrdFromAuditing">if set to <c>true</c> [exclude CRD from auditing].</param>
        /// <returns></returns>
        public static Configuration BuildDefaultTamperProofConfiguration(InstanceData data, bool excludeCrdFromAuditing)
        {
            ConfigurationBuilder builder;
            builder = new ConfigurationBuilder(data, excludeCrdFromAuditing);

            // Tamper proof mode audits every newly found database and object but skips system
            // objects.
            builder.AuditAllNewDatabasesDetected = true;
            builder.AuditAllNewObjectsDetected = true;
            builder.ExcludeSystemObjects = true;

            return builder.BuildConfiguration();
        }

        /// <summary>
        /// Called internally; it checks only the five folders, not connection strings or
        /// categories.
        /// </summary>
        internal void Validate()
        {
            ValidateDirectory(PackagesPath);
            ValidateDirectory(ActiveTraceFilePath);
            ValidateDirectory(ReceivedPackagesPath);
            ValidateDirectory(ReceivingPackagesPath);
            ValidateDirectory(QuarantinedFilesPath);
        }

        private void ValidateDirectory(string path)
        {
            if (!SelsaRen.Comply.Shared.Helpers.FileSystemTester.TryCreateDirectory(path))
            {
                throw new ComplyProcessorException(SelsaRen.Comply.Shared.Properties.Resources.ERROR_INVALID_CONFIG_DIRECTORY, path);
            }
        }

        private string GetDefaultConnectionString(InstanceName fullInstanceName, string databaseName)
        {
            // Takes the first candidate connection string that the tester returns, without testing
            // it here.
            return SelsaRen.Comply.Shared.Helpers.SqlConnectionTester.GetPossibleConnectionStrings(fullInstanceName.FullName, databaseName).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Gets or sets the active trace file path.
        /// </summary>
        /// <value>The active trace file path.</value>
        public string ActiveTraceFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the packages path.
        /// </summary>
        /// <value>The packages path.</value>
        public string PackagesPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the received packages path.
        /// </summary>
        /// <value>The received packages path.</value>
        public string ReceivedPackagesPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the receiving packages path.
        /// </summary>
        /// <value>The receiving packages path.</value>
        public string ReceivingPackagesPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the quarantined files path.
        /// </summary>
        /// <value>The quarantined files path.</value>
        public string QuarantinedFilesPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the trace auditing connection string.
        /// </summary>
        /// <value>The trace auditing connection string.</value>
        public string TraceAuditingConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the central repository database connection string.
        /// </summary>
        /// <value>The central repository connection string.</value>
        public string CentralRepositoryDatabaseConnectionString
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the audited categories for server-level events.
        /// </summary>
        /// <value>The server audited categories.</value>
        public List<SqlOperationCategory> ServerAuditedCategories
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the databases configuration.
        /// </summary>
        /// <value>The databases configuration.</value>
        public Dictionary<SqlObjectName, DatabaseAuditingConfigurationBuilder> DatabasesConfiguration
        {
            get
            {
                if (m_databasesConfiguration == null)
                {
                    m_databasesConfiguration = new Dictionary<SqlObjectName, DatabaseAuditingConfigurationBuilder>();

                    // master and msdb are seeded as changeable, while model, tempdb and the CRD
                    // database are fixed.
                    CreateSpecialDatabaseFilter("master", FilterOption.Include, true);
                    CreateSpecialDatabaseFilter("model", FilterOption.Exclude);
                    CreateSpecialDatabaseFilter("tempdb", FilterOption.Exclude);
                    CreateSpecialDatabaseFilter("msdb", FilterOption.Exclude, true);

                    // Read only on first access. Changing the flag after that would not remove or
                    // add the CRD entry.
                    if (m_excludeCrdFromAuditing)
                    {
                        CreateSpecialDatabaseFilter("SelsaRenCrd", FilterOption.Exclude);
                    }
                }

                return m_databasesConfiguration;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether comply should continue worker if tracing shuts down due to errors.
        /// </summary>
        /// <value><c>true</c> if [shutdown on error tracing]; otherwise, <c>false</c>.</value>
        public bool ShutdownOnErrorTracing
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is central comply product.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is central comply product; otherwise, <c>false</c>.
        /// </value>
        public bool IsCentralComply
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the auditing service is stopped.
        /// A dedicated flag is used (instead of using sc to stop the service) so any
        /// interactive users can also stop it.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the service is stopped; otherwise, <c>false</c>.
        /// </value>
        public bool IsStopped
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is activated.
        /// </summary>
        /// <value>
        /// <c>true</c> if activated; otherwise, <c>false</c>.
        /// </value>
        public bool IsActivated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether new objects should be audited.
        /// </summary>
        /// <value>
        /// <c>true</c> if new objects should be audited; otherwise, <c>false</c>.
        /// </value>
        public bool AuditAllNewObjectsDetected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether all the new databases should be audited.
        /// </summary>
        /// <value>
        /// <c>true</c> if new databases should be audited; otherwise, <c>false</c>.
        /// </value>
        public bool AuditAllNewDatabasesDetected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether System objects to be excluded from auditing.
        /// </summary>
        /// <value>
        /// <c>true</c> if should be excluded system objects; otherwise, <c>false</c>.
        /// </value>
        public bool ExcludeSystemObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alerting configuration.
        /// </summary>
        /// <value>
        /// The alerting configuration.
        /// </value>
        public AlertingConfiguration AlertingConfiguration
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether instance is being audited for central instance (central CCSP instance is not auditing
        /// any CCSP database, including itself).
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is auditing CCSP instance]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuditingInstanceForCentralInstance
        {
            get;
            // Nothing shown here sets it, so it stays false.
            private set;
        }
    }
}
