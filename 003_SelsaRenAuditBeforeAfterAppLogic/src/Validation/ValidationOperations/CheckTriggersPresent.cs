/*
 * Checks, per audited table, that the pre-operation trigger and an audit trigger for each
 * configured operation exist. Each missing trigger records an error and queues the matching
 * install step with the table's config. When anything was missing, a SetTriggerOrderOperation is
 * queued after those steps so the recreated triggers get their first/last order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Properties;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public class CheckTriggersPresent : BasePerTableValidationOperation
    {
        private const String TRIGGER_DEFINED_QUERY =
            "SELECT trig.name\r\nFROM sys.triggers trig\r\n\tINNER JOIN sys.tables tab\r\n\tON tab.object_id = trig.parent_id\r\nWHERE tab.name = '{0}' AND trig.name = '{1}'";

        public CheckTriggersPresent(SqlDbAccess dbAccess, String dbName) : base(dbAccess, dbName){}


        protected override void PerTableProcessing(string tab, string schema, List<TableChangeType> operations, List<AuditConfig> tableConfig)
        {
            // Set by any missing trigger, so the order step is queued at most once per table.
            Boolean hasNewTriggers = false;

            if (!RecordPresent(String.Format(TRIGGER_DEFINED_QUERY, EscapeLiteral(tab), EscapeLiteral(NameFactory.PreTriggerNameNoSchema(tab)))))
            {
                AddValidationError(String.Format(Messages.TriggerNotPresent, tab, NameFactory.PreTriggerNameNoSchema(tab)));
                AddHealingStep(new AddPreOperationTriggers(m_DatabaseName), tableConfig);
                hasNewTriggers = true;
            }

            Dictionary<TableChangeType, String> auditTriggerNames = NameFactory.AuditTriggerNamesNoSchema(tab);

            foreach (TableChangeType tableOp in operations)
            {
                if (!RecordPresent(String.Format(TRIGGER_DEFINED_QUERY, EscapeLiteral(tab), EscapeLiteral(auditTriggerNames[tableOp]))))
                {
                    AddValidationError(String.Format(Messages.TriggerNotPresent, tab, auditTriggerNames[tableOp]));
                    // This is queued once per missing audit trigger, so two missing triggers on a
                    // table queue two AddAuditTriggers steps.
                    AddHealingStep(new AddAuditTriggers(m_DatabaseName), tableConfig);
                    hasNewTriggers = true;
                }
            }

            if (hasNewTriggers)
            {
                // Queued last, after the steps that create the triggers it orders.
                AddHealingStep(new SetTriggerOrderOperation(m_DatabaseName), tableConfig);
            }
        }

        /// <summary>
        /// Doubles single quotes so a name such as a'b becomes a''b in the literal; null is
        /// returned unchanged.
        /// </summary>
        private static String EscapeLiteral(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
