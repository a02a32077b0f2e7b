/*
 * Checks, per audited table, that the pre-operation trigger and each audit trigger for the
 * configured operations are not disabled. Unlike the other per-table checks, its query returns a
 * row only when a trigger is disabled, so a present row is the failure. For each disabled trigger
 * it records an error and queues an EnableTriggerOperation. That operation gets the trigger's
 * delimited and unqualified names, the bracketed table name and the schema, and no table config.
 * Triggers that do not exist produce no row and so pass this check.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class CheckTriggersEnabled : BasePerTableValidationOperation
    {
        /// <summary>
        /// The table is matched by name only, and only rows with is_disabled = 1 are returned.
        /// </summary>
        private const string TRIGGER_ENABLED_QUERY =
            "SELECT\r\n    trig.name, trig.is_disabled\r\nFROM\r\n    sys.triggers trig\r\n    INNER JOIN sys.tables tab ON tab.object_id = trig.parent_id\r\nWHERE\r\n    tab.name = '{0}' AND is_disabled = 1 AND trig.name = '{1}'";

        public CheckTriggersEnabled(SqlDbAccess dbAccess, string dbName) : base(dbAccess, dbName)
        {
        }

        protected override void PerTableProcessing(string tab, string schema, List<TableChangeType> operations,
            List<AuditConfig> tableConfig)
        {
            if (RecordPresent(string.Format(TRIGGER_ENABLED_QUERY, EscapeLiteral(tab), EscapeLiteral(NameFactory.PreTriggerNameNoSchema(tab)))))
            {
                this.AddValidationError(string.Format(Messages.TriggerDisabledError, tab,
                    NameFactory.PreTriggerNameNoSchema(tab)));

                // The healing step carries its own names, so it is given null in place of the
                // table config.
                AddHealingStep(new EnableTriggerOperation(m_DatabaseName)
                {
                    TriggerNameDelimited = NameFactory.PreTriggerNameDelimited(schema, tab),
                    TableNameDelimited = string.Format("[{0}].[{1}]", schema, tab),
                    TriggerNameNoSchema = NameFactory.PreTriggerNameNoSchema(tab),
                    Schema = schema
                }, null);
            }

            // Both dictionaries are keyed by operation: the unqualified names feed the query, and
            // the delimited names feed the message and the healing step.
            var auditTriggerTableNames = NameFactory.AuditTriggerNamesNoSchema(tab);
            var auditTriggerDelimitedNames = NameFactory.AuditTriggerNamesDelimited(schema, tab);

            foreach (TableChangeType tableOp in operations)
            {
                if (RecordPresent(string.Format(TRIGGER_ENABLED_QUERY, EscapeLiteral(tab), EscapeLiteral(auditTriggerTableNames[tableOp]))))
                {
                    AddValidationError(string.Format(Messages.TriggerDisabledError, tab,
                        auditTriggerDelimitedNames[tableOp]));

                    AddHealingStep(new EnableTriggerOperation(m_DatabaseName)
                    {
                        TriggerNameDelimited = auditTriggerDelimitedNames[tableOp],
                        TableNameDelimited = string.Format("[{0}].[{1}]", schema, tab),
                        TriggerNameNoSchema = auditTriggerTableNames[tableOp],
                        Schema = schema
                    }, null);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so the name stays inside its quoted literal; null is returned
        /// unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
