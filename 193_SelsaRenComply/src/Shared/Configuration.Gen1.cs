using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// The settings the trace processor works with, as its ConfigurationBuilder builds them.
    /// </summary>
    public partial class Configuration
    {
        private Dictionary<SqlObjectName, DatabaseAuditingConfiguration> m_databasesConfigurations = new Dictionary<SqlObjectName, DatabaseAuditingConfiguration>();

        public Configuration(ConfigurationBuilder builder) : this()
        {
            ActiveTraceFilePath = builder.ActiveTraceFilePath;
            PackagesPath = builder.PackagesPath;
            ReceivedPackagesPath = builder.ReceivedPackagesPath;
            ReceivingPackagesPath = builder.ReceivingPackagesPath;
            QuarantinedFilesPath = builder.QuarantinedFilesPath;
            TraceAuditingConnectionString = builder.TraceAuditingConnectionString;
            CentralRepositoryDatabaseConnectionString = builder.CentralRepositoryDatabaseConnectionString;
            ServerAuditedCategories = builder.ServerAuditedCategories.ToList();
            ShutdownOnErrorTracing = builder.ShutdownOnErrorTracing;
            IsCentralComply = builder.IsCentralComply;
            IsStopped = builder.IsStopped;
            IsActivated = builder.IsActivated;
            AuditAllNewObjectsDetected = builder.AuditAllNewObjectsDetected;
            AuditAllNewDatabasesDetected = builder.AuditAllNewDatabasesDetected;
            ExcludeSystemObjects = builder.ExcludeSystemObjects;
            AlertingConfiguration = builder.AlertingConfiguration;
            foreach (var entry in builder.DatabasesConfiguration)
            {
                m_databasesConfigurations[entry.Key] = entry.Value.BuildConfiguration();
            }
        }

        public string ActiveTraceFilePath { get; set; }

        public string PackagesPath { get; set; }

        public string ReceivedPackagesPath { get; set; }

        public string ReceivingPackagesPath { get; set; }

        public string QuarantinedFilesPath { get; set; }

        public string TraceAuditingConnectionString { get; set; }

        public string CentralRepositoryDatabaseConnectionString { get; set; }

        public List<SqlOperationCategory> ServerAuditedCategories { get; set; }

        public bool ShutdownOnErrorTracing { get; set; }

        public bool IsCentralComply { get; set; }

        public bool AuditAllNewObjectsDetected { get; set; }

        public bool AuditAllNewDatabasesDetected { get; set; }

        public bool ExcludeSystemObjects { get; set; }

        [XmlIgnore]
        public Dictionary<SqlObjectName, DatabaseAuditingConfiguration> DatabasesConfigurations
        {
            get { return m_databasesConfigurations; }
        }

        /// <summary>
        /// The per-database settings in the XML form of this class (they are ISerializable, which
        /// XmlSerializer does not take).
        /// </summary>
        public byte[] DatabasesConfigurationsData
        {
            get
            {
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, m_databasesConfigurations);
                    return stream.ToArray();
                }
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    m_databasesConfigurations = new Dictionary<SqlObjectName, DatabaseAuditingConfiguration>();
                    return;
                }
                using (var stream = new MemoryStream(value))
                {
                    m_databasesConfigurations = (Dictionary<SqlObjectName, DatabaseAuditingConfiguration>)new BinaryFormatter().Deserialize(stream);
                }
            }
        }

        /// <summary>
        /// Auditing stands still when it is stopped by the user or the product is not activated.
        /// </summary>
        public bool GetIsStopped()
        {
            return IsStopped || !IsActivated;
        }

        /// <summary>
        /// Lists the auditing settings that differ between two configurations of one server;
        /// the empty string when none differs.
        /// </summary>
        public static string GenerateDifference(string serverName, Configuration oldConfig, Configuration newConfig)
        {
            var diff = new StringBuilder();
            foreach (var category in oldConfig.ServerAuditedCategories.Except(newConfig.ServerAuditedCategories))
            {
                diff.AppendLine(String.Format("Server auditing option {0} changed to Exclude", category));
            }
            foreach (var category in newConfig.ServerAuditedCategories.Except(oldConfig.ServerAuditedCategories))
            {
                diff.AppendLine(String.Format("Server auditing option {0} changed to Include", category));
            }
            if (oldConfig.ExcludeSystemObjects != newConfig.ExcludeSystemObjects)
            {
                diff.AppendLine(String.Format("Exclude system objects changed to {0}", newConfig.ExcludeSystemObjects));
            }
            if (oldConfig.AuditAllNewDatabasesDetected != newConfig.AuditAllNewDatabasesDetected)
            {
                diff.AppendLine(String.Format("Audit all new databases changed to {0}", newConfig.AuditAllNewDatabasesDetected));
            }
            if (oldConfig.AuditAllNewObjectsDetected != newConfig.AuditAllNewObjectsDetected)
            {
                diff.AppendLine(String.Format("Audit all new objects changed to {0}", newConfig.AuditAllNewObjectsDetected));
            }
            foreach (var database in newConfig.DatabasesConfigurations)
            {
                DatabaseAuditingConfiguration oldDbConfig;
                if (oldConfig.DatabasesConfigurations.TryGetValue(database.Key, out oldDbConfig))
                {
                    diff.Append(DatabaseAuditingConfiguration.GenerateDifference(database.Key.ToString(), oldDbConfig, database.Value));
                }
                else
                {
                    diff.AppendLine(String.Format("Database {0} audit set to {1}", database.Key, database.Value.DatabaseFilterOption));
                }
            }
            if (diff.Length > 0)
            {
                diff.Insert(0, String.Format("Server {0} changes:{1}", serverName, Environment.NewLine));
            }
            return diff.ToString();
        }
    }
}
