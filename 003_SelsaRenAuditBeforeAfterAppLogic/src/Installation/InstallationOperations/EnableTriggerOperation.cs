using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Enables triggers that have been set to disabled
    /// </summary>
    public class EnableTriggerOperation : BaseInstallationOperation
    {
        
        /// <summary>
        /// Both names are inserted exactly as given, so the caller must pass them delimited.
        /// </summary>
        const string ENABLE_TRIGGER = "ALTER TABLE {0} ENABLE TRIGGER {1}";

        /// <summary>
        /// Creates an instance of the EnableTriggerOperation class
        /// </summary>
        /// <param name="dbName"></param>
        public EnableTriggerOperation(string dbName) : base(dbName)
        {
        }
        /// <summary>
        /// Gets or sets the db schema
        /// </summary>
        public string Schema
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the table name delimited
        /// </summary>
        public string TableNameDelimited
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the trigger name delimited
        /// </summary>
        public string TriggerNameDelimited
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the trigger name without schema
        /// </summary>
        public string TriggerNameNoSchema
        {
            get;
            set;
        }

        public override List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs)
        {
            List<InstallationOperation> res = new List<InstallationOperation>();
            res.Add(new InstallationOperation(string.Format(ENABLE_TRIGGER, TableNameDelimited, TriggerNameDelimited)));
            // Tracked by the bare trigger name so the modify_date lookup can find it.
            ChangedTrigger(TriggerNameNoSchema, m_databaseName, Schema);
            return res;
        }
    }
}
