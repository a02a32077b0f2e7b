/*
 * Builds sp_settriggerorder calls so that, for each audited statement type, the table's
 * pre-operation trigger fires first and its audit trigger fires last.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Sets the trigger order
    /// </summary>
    public class SetTriggerOrderOperation : BasePerTableInstallationOperation
    {
        /// <summary>
        /// Creates an instance of the SetTriggerOrderOperation class
        /// </summary>
        public SetTriggerOrderOperation(string dbName) : base(dbName)
        {
        }

        protected override List<InstallationOperation> TableInstallationOperation(string tableName, string schema, List<TableChangeType> operationsToAudit)
        {
            var trigNames = NameFactory.AuditTriggerNamesDelimited(schema, tableName);
            var trigNamesNoSchema = NameFactory.AuditTriggerNamesNoSchema(tableName);
            List<InstallationOperation> orderCommands = new List<InstallationOperation>();
            // Two calls are made per change type. For Update, the pre trigger is set First and the
            // UpdTrig audit trigger is set Last, both for UPDATE. The context is therefore set
            // before any other trigger on that statement, and the audit trigger runs after all the
            // others.
            foreach (var changeType in operationsToAudit)
            {
                orderCommands.Add(new InstallationOperation(
                    string.Format(@"EXEC sp_settriggerorder @triggername=N'{0}', @order=N'{1}', @stmttype=N'{2}'",
                    NameFactory.PreTriggerNameDelimited(schema, tableName),
                    "First",
                    changeType.ToString().ToUpper())));
                // Recording the pre trigger on every pass is harmless, because ChangedTrigger
                // skips duplicates of schema, name and database.
                ChangedTrigger(NameFactory.PreTriggerNameNoSchema(tableName), m_databaseName, schema);
                orderCommands.Add(new InstallationOperation(
                    string.Format(@"EXEC sp_settriggerorder @triggername=N'{0}', @order=N'{1}', @stmttype=N'{2}'",
                    trigNames[changeType], 
                    "Last", 
                    changeType.ToString().ToUpper())));
                ChangedTrigger(trigNamesNoSchema[changeType], m_databaseName, schema);
            }
            return orderCommands;
        }
    }

}
