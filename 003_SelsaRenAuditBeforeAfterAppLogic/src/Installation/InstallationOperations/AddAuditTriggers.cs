/*
 * Builds, for each audited table, a drop-if-exists statement and a CREATE TRIGGER bound to a CLR
 * method for each change type requested for that table. Each trigger is recorded for change
 * tracking.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Adds the triggers that perform the auditing
    /// </summary>
    public class AddAuditTriggers : BasePerTableInstallationOperation
    {
        /// <summary>
        /// Placeholders: {0} is the delimited trigger name, {4} and {1} are the schema and table,
        /// {5} is the upper-case change type for the FOR clause, {2} and {6} are the assembly and
        /// class, and {3} picks the method. For Update, the method is CaptureUpdateBeforeAfter and
        /// the clause is FOR UPDATE.
        /// </summary>
        const string CREATE_TRIGGER = @"CREATE TRIGGER {0} ON [{4}].[{1}] FOR {5} AS
EXTERNAL NAME [{2}].[{6}].[Capture{3}BeforeAfter]";

        const string DROP_TRIGGER = "IF OBJECT_ID('{0}') IS NOT NULL DROP TRIGGER {0}";

        /// <summary>
        /// Creates an instance of the AddAuditTriggers class
        /// </summary>
        /// <param name="dbName"></param>
        public AddAuditTriggers(string dbName) : base(dbName)
        {
        }

        protected override List<InstallationOperation> TableInstallationOperation(string tableName, string schema, List<TableChangeType> operationsToAudit)
        {
            List<InstallationOperation> tableTriggers = new List<InstallationOperation>();

            var trigNames = NameFactory.AuditTriggerNamesDelimited(schema, tableName);
            var noSchemaNames = NameFactory.AuditTriggerNamesNoSchema(tableName);
            foreach (var changeType in operationsToAudit)
            {
                // The drop comes before the create, so a rerun replaces an existing trigger
                // instead of failing on it.
                tableTriggers.Add(new InstallationOperation(string.Format(DROP_TRIGGER, trigNames[changeType])));
                tableTriggers.Add(new InstallationOperation(string.Format(CREATE_TRIGGER,
                    trigNames[changeType],
                    tableName,
                    "SelsaRenAuditBeforeAfterCLRTrigger",
                    changeType.ToString(),
                    schema,
                    changeType.ToString().ToUpper(),
                    "SelsaRen.Audit.BeforeAfter.CLRTrigger.ChangeCaptureTrigger")));
                //record trigger change tracking
                ChangedTrigger(noSchemaNames[changeType], m_databaseName, schema);
            }
            return tableTriggers;
        }
    }
}
